using System.Collections.Generic;

/// <summary>
/// One point of a soldier path in a battle; point_id names a pick-up point of the scene.
/// </summary>
[System.Serializable]
public class ConfigPathRecord
{
    public int id;
    public int path_id;
    public int battle_id;
    public int point_id;
}

public class ConfigPath : BNDataTable<ConfigPathRecord>
{
    /// <summary>
    /// The points of one path of a battle, in table order.
    /// </summary>
    public List<ConfigPathRecord> GetListConfigPath(int path_id_, int battle_id_)
    {
        return records.FindAll(x => x.path_id == path_id_ && x.battle_id == battle_id_);
    }
}
