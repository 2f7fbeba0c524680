/*
 * Plain field bag with no logic; EnemyControl.Setup keeps the whole object in dataCreateSoldier
 * and passes only its id on to OnSetup.
 */
using System.Collections.Generic;

/// <summary>
/// What MissionCampaignManager hands a soldier it creates.
/// </summary>
public class DataCreateSoldier
{
    /// <summary>
    /// Becomes EnemyControl.idEnemy and is the enemyID reported to MissionManager.OnEnemyDie when
    /// the soldier dies.
    /// </summary>
    public int id;
    public int maxHealth;
    public float stayTimeFactor;
    public PriorityAttack fuzzyPriority;
    public float timeAttackPermissionAttack;
    public float timeNotAttackPermissionAttack;
    public float timeGrenadePermissionAttack;
    public float timeGrenadeNotPermissionAttack;
    public int damageWeapon;
    public float hitRateNormal;
    public float hitRateCover;
    public float hitRateMoving;
    public int totalMagazineBullet;
    public bool isFireOnly;
    public int damageGrenade;
    public float radiusGrenadeExplodeEffect;
    public int damageMelee;
    public List<PointPickup> listPointStrategy;
    public FreeFightType freeFightType;
    public float time_aim_first;
    public float time_aim_after;
}
