/// <summary>
/// Data table of open-shop quest records, adding nothing to BNDataTable.
/// </summary>
public class ConfigQuestOpenShop : BNDataTable<ConfigQuestOpenShopRecord>
{
}
