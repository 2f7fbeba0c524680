using System.Collections.Generic;

/// <summary>
/// One step of a boss scene path in a battle, for one boss type.
/// </summary>
[System.Serializable]
public class ConfigBossAroundPathRecord
{
    public int id;
    public int battle_id;
    public BossType boss_type;
    public int scene_path_id;
}

public class ConfigBossAroundPath : BNDataTable<ConfigBossAroundPathRecord>
{
    /// <summary>
    /// For each scene path id in order, that path's rows for the battle and boss type, in table order.
    /// </summary>
    public List<List<ConfigBossAroundPathRecord>> GetListScenePathID(List<int> listScenePathID, int battle_id_, BossType boss_type_)
    {
        List<List<ConfigBossAroundPathRecord>> listPath = new List<List<ConfigBossAroundPathRecord>>();
        foreach (int scenePathID in listScenePathID)
        {
            listPath.Add(records.FindAll(x => x.scene_path_id == scenePathID && x.battle_id == battle_id_ && x.boss_type == boss_type_));
        }
        return listPath;
    }
}
