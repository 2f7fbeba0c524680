/// <summary>
/// How often an enemy fires and throws grenades, per enemy and AI id.
/// </summary>
[System.Serializable]
public class ConfigEnemyAIRecord
{
    public int id;
    public int enemy_id;
    public int enemy_ai_id;
    public float time_random_fire_min;
    public float time_random_fire_max;
    public float time_random_grenade_min;
    public float time_random_grenade_max;
}

public class ConfigEnemyAI : BNDataTable<ConfigEnemyAIRecord>
{
    public ConfigEnemyAIRecord GetConfig(int enemy_id_, int enemy_ai_id_)
    {
        return records.Find(x => x.enemy_id == enemy_id_ && x.enemy_ai_id == enemy_ai_id_);
    }
}
