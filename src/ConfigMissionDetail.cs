using System;
using System.Collections.Generic;

/// <summary>
/// One wave of a mission: the wave of soldiers, its transport and boss, and the factors applied to them.
/// </summary>
[Serializable]
public class ConfigMissionDetailRecord
{
    public int id;
    public int mission_detail_id;
    public int permissionAttack;
    public int remainNumberEnemy;
    public int enemySoldierID;
    public int enemySoldierLevelID;
    public int enemySoldierAIID;
    public float enemySoldierSpawnDelayTime;
    public bool isSoldierOnlyFire;
    public float soldierHealthFactor;
    public float damageFactor;
    public float time_aim_first;
    public float time_aim_after;
    public int enemyTransportID;
    public int enemyTransportLevel;
    public float transportHealthFactor;
    /// <summary>
    /// Ids of the enemies the transport drops, separated by ';', e.g. "1;1;2".
    /// </summary>
    public string enemyDropList;
    public bool isDropRandomly;
    public int transportRemainEnemyDrop;
    public int enemyBossID;
    public int enemyBossLevel;
    public float bossHealthFactor;

    public List<int> GetListEnemyDrop()
    {
        List<int> listID = new List<int>();
        foreach (string id in enemyDropList.Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries))
        {
            listID.Add(int.Parse(id));
        }
        return listID;
    }
}

public class ConfigMissionDetail : BNDataTable<ConfigMissionDetailRecord>
{
    /// <summary>
    /// The waves of one mission, in table order.
    /// </summary>
    public List<ConfigMissionDetailRecord> GetListConfig(int mission_detail_id_)
    {
        return records.FindAll(x => x.mission_detail_id == mission_detail_id_);
    }
}
