/// <summary>
/// Serializable quest record holding a name, a description and a shop-open count.
/// </summary>
[System.Serializable]
public class ConfigQuestOpenShopRecord
{
    public int id;
    public string quest_name;
    public string description;
    public int num_open_shop;
}
