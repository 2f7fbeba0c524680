/// <summary>
/// Data table of lose-mission quest records, adding nothing to BNDataTable.
/// </summary>
public class ConfigQuestLoseMission : BNDataTable<ConfigQuestLoseMissionRecord>
{
}
