using System;
using System.Collections.Generic;

/// <summary>
/// A transport of a battle and the scene paths it drives along.
/// </summary>
[Serializable]
public class ConfigEnemyTransportRecord
{
    public int id;
    public int battle_id;
    public int enemy_transport_id;
    public int transport_id;
    /// <summary>
    /// Path ids separated by ';', e.g. "2;5".
    /// </summary>
    public string path_list;
    public bool isLoopPath;
    public bool isRandom;

    public List<int> GetListPathId()
    {
        List<int> listID = new List<int>();
        foreach (string id in path_list.Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries))
        {
            listID.Add(int.Parse(id));
        }
        return listID;
    }
}

public class ConfigEnemyTransport : BNDataTable<ConfigEnemyTransportRecord>
{
    public ConfigEnemyTransportRecord GetConfig(int battle_id_, int enemy_transport_id_)
    {
        return records.Find(x => x.battle_id == battle_id_ && x.enemy_transport_id == enemy_transport_id_);
    }
}
