/// <summary>
/// Stats of each enemy at each level.
/// </summary>
public class ConfigEnemyLevel : BNDataTable<ConfigEnemyLevelRecord>
{
    public ConfigEnemyLevelRecord GetConfig(int enemy_id_, int enemy_level_id_)
    {
        return records.Find(x => x.enemy_id == enemy_id_ && x.enemy_level_id == enemy_level_id_);
    }
}
