/// <summary>
/// Table of reward rows; no lookups beyond the base.
/// </summary>
public class ConfigReward : BNDataTable<ConfigRewardRecord>
{
}
