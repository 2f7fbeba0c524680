using System.Collections.Generic;

/// <summary>
/// A wave row for a normal soldier.
/// </summary>
[System.Serializable]
public class ConfigEnemyNormalRecord : ConfigWaveRecord
{
    public FreeFightType free_fight_type;
}

public class ConfigEnemyNormal : BNDataTable<ConfigEnemyNormalRecord>
{
    /// <summary>
    /// The soldiers of one wave of a battle, in spawn order.
    /// </summary>
    public List<ConfigEnemyNormalRecord> GetListWaveConfig(int wave_id_, int battle_id_)
    {
        return records.FindAll(x => x.wave_id == wave_id_ && x.battle_id == battle_id_);
    }
}
