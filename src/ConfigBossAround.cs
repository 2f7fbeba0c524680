/// <summary>
/// One boss kind: its type and its prefab under InGame/Boss.
/// </summary>
[System.Serializable]
public class ConfigBossAroundRecord
{
    public int id;
    public string prefab_name;
    public BossType boss_type;
}

public class ConfigBossAround : BNDataTable<ConfigBossAroundRecord>
{
}
