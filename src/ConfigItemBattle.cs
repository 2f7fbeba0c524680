/// <summary>
/// One item used in battle.
/// </summary>
[System.Serializable]
public class ConfigItemBattleRecord
{
    public int id;
    public string item_name;
    public string description;
    public string image_name;
}

public class ConfigItemBattle : BNDataTable<ConfigItemBattleRecord>
{
}
