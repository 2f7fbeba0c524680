/// <summary>
/// Data table of open-chest quest records, adding nothing to BNDataTable.
/// </summary>
public class ConfigQuestOpenChest : BNDataTable<ConfigQuestOpenChestRecord>
{
}
