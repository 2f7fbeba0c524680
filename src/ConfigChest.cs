/// <summary>
/// One chest of the gacha; prefab_name is also its sprite's name, watch_ad marks a chest opened by an ad.
/// </summary>
[System.Serializable]
public class ConfigChestRecord
{
    public int id;
    public string prefab_name;
    public bool watch_ad;
}

public class ConfigChest : BNDataTable<ConfigChestRecord>
{
}
