/// <summary>
/// Data table of use-item quest records, adding nothing to BNDataTable.
/// </summary>
public class ConfigQuestUseItem : BNDataTable<ConfigQuestUseItemRecord>
{
}
