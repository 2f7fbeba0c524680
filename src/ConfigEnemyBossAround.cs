using System;
using System.Collections.Generic;

/// <summary>
/// One boss of a battle's boss group: which boss, when it comes and the scene paths it takes.
/// </summary>
[Serializable]
public class ConfigEnemyBossAroundRecord
{
    public int id;
    public int battle_id;
    public int enemy_boss_around_id;
    public int boss_around_id;
    public float delay_time;
    public int scene_path_id_start;
    /// <summary>
    /// Scene path ids after the start one, separated by ';', e.g. "3;4".
    /// </summary>
    public string path_list;

    public List<int> GetListPathID()
    {
        List<int> listID = new List<int>();
        foreach (string id in path_list.Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries))
        {
            listID.Add(int.Parse(id));
        }
        return listID;
    }
}

public class ConfigEnemyBossAround : BNDataTable<ConfigEnemyBossAroundRecord>
{
    /// <summary>
    /// The bosses of one group of a battle, in spawn order.
    /// </summary>
    public List<ConfigEnemyBossAroundRecord> GetListConfig(int battle_id_, int enemy_boss_around_id_)
    {
        return records.FindAll(x => x.battle_id == battle_id_ && x.enemy_boss_around_id == enemy_boss_around_id_);
    }
}
