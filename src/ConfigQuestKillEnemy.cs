/// <summary>
/// Data table of kill-enemy quest records, adding nothing to BNDataTable.
/// </summary>
public class ConfigQuestKillEnemy : BNDataTable<ConfigQuestKillEnemyRecord>
{
}
