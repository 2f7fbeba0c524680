/// <summary>
/// Data table of win-mission quest records, adding nothing to BNDataTable.
/// </summary>
public class ConfigQuestWinMission : BNDataTable<ConfigQuestWinMissionRecord>
{
}
