/// <summary>
/// One enemy kind: its prefab and combat values.
/// </summary>
[System.Serializable]
public class ConfigEnemyRecord
{
    public int id;
    public string prefab_name;
    public float damage_rate;
    public float damage_rate_cover;
    public float damage_rate_move;
    public int total_Magazine_Bullet;
    public float radius_grenade;
    public int damage_melee;

    /// <summary>
    /// Name of the prefab under InGame/EnemyHighDevice.
    /// </summary>
    public string GetPrefabNameEnemyNormal()
    {
        return prefab_name;
    }
}
