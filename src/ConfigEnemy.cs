/*
 * Serializable data shapes for an enemy's timed attack step and its per-level stats, plus an enemy
 * config table built on BNDataTable.
 */
using UnityEngine;

[System.Serializable]
public class AttackActionData
{
    public TypePointAttackAction attackAction;    
    public float delayTime;
    public bool isCover;
}

[System.Serializable]
public class ConfigEnemyLevelRecord
{
    public int id;
    public int enemy_id;
    public int enemy_level_id;
    public int hp;
    public int damage;
    /// <summary>
    /// Grenade damage is kept apart from the regular damage value.
    /// </summary>
    public int damage_grenade;
}
public class ConfigEnemy : BNDataTable<ConfigEnemyRecord>
{
    public ConfigEnemy() : base() { }
}
