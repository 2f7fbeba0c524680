/// <summary>
/// One level of a boss.
/// </summary>
[System.Serializable]
public class ConfigBossAroundLevelRecord
{
    public int id;
    public int boss_around_id;
    public int level_id;
}

public class ConfigBossAroundLevel : BNDataTable<ConfigBossAroundLevelRecord>
{
    /// <summary>
    /// Returns the first row matching both the boss and the level, or null if none matches. Later
    /// rows with the same pair are never returned.
    /// </summary>
    public ConfigBossAroundLevelRecord GetConfigLevel(int boss_around_id_, int level_id_)
    {
        return records.Find(x => x.boss_around_id == boss_around_id_ && x.level_id == level_id_);
    }
}
