using System.Collections;
using UnityEngine;

/// <summary>
/// An enemy of the mission: soldier, transporter or boss. Setup keeps its data and counts it into
/// MissionManager.instance.currentEnemyNumber; Die reports the kill to MissionManager.instance.OnEnemyDie.
/// </summary>
public class EnemyControl : MonoBehaviour
{
    public EnemyTypeEnum enemyType;
    public int idEnemy;
    public bool isDie;
    [SerializeField]
    protected float timeDropSoldier = 1f;  // time each dropped soldier takes to leave the vehicle

    public DataCreateSoldier dataCreateSoldier;
    public DataCreateTransporter dataCreateTransporter;
    public EnemyBossCreateData enemyBossCreateData;

    public void Setup(DataCreateSoldier data)
    {
        dataCreateSoldier = data;
        OnSetup(data.id);
    }

    /// <summary>
    /// The transporter drops its soldiers one by one where it stands.
    /// </summary>
    public void Setup(DataCreateTransporter data)
    {
        dataCreateTransporter = data;
        enemyType = EnemyTypeEnum.Transporter;
        OnSetup(data.idTransport);
        StartCoroutine(DropSoldiers());
    }

    public void Setup(EnemyBossCreateData data)
    {
        enemyBossCreateData = data;
        enemyType = EnemyTypeEnum.Boss;
        OnSetup(data.configBoss.id);
    }

    protected void OnSetup(int id)
    {
        idEnemy = id;
        isDie = false;
        MissionManager.instance.currentEnemyNumber++;
    }

    /// <summary>
    /// Each soldier goes to free points of a random risk and leaves the vehicle after timeDropSoldier.
    /// </summary>
    IEnumerator DropSoldiers()
    {
        foreach (int idSoldier in dataCreateTransporter.listSoldier)
        {
            SoldierControl soldier = dataCreateTransporter.campaignManager.CreateSoldier(idSoldier, dataCreateTransporter.soldierLevelId, dataCreateTransporter.soldierAIId,
                default(FreeFightType), MissionManager.instance.GetRandomPoint(Random.value), dataCreateTransporter.idTransport);
            soldier.transform.position = transform.position;
            yield return new WaitForSeconds(timeDropSoldier);
            soldier.isInHelicopter = false;
            soldier.isInTruckCar = false;
        }
    }

    /// <summary>
    /// Called once when the enemy is killed.
    /// </summary>
    public void Die(bool isHeadShot, bool isKillByGrenade, int idWeapon)
    {
        if (isDie)
            return;
        isDie = true;
        MissionManager.instance.OnEnemyDie(new EnemyDieParam
        {
            enemyType = enemyType,
            enemyID = idEnemy,
            isHeadShot = isHeadShot,
            isKillByGrenade = isKillByGrenade,
            enemyTran = transform,
            idWeapon = idWeapon
        });
    }
}
