/// <summary>
/// Data table of user level records, adding nothing to BNDataTable.
/// </summary>
public class ConfigUserLevel : BNDataTable<ConfigUserLevelRecord>
{
}
