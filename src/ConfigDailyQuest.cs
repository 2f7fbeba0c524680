/// <summary>
/// Table of daily quest rows; no lookups beyond the base.
/// </summary>
public class ConfigDailyQuest : BNDataTable<ConfigDailyQuestRecord>
{
}
