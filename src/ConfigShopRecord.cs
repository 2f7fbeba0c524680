/// <summary>
/// Serializable shop record linking a name and description to a purchase_id.
/// </summary>
[System.Serializable]
public class ConfigShopRecord
{
    public int id;
    public string shop_name;
    public string description;
    public int purchase_id;
}
