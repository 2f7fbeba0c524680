/// <summary>
/// Data table of shop records, adding nothing to BNDataTable.
/// </summary>
public class ConfigShop : BNDataTable<ConfigShopRecord>
{
}
