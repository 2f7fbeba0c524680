/// <summary>
/// Table of market rows; no lookups beyond the base.
/// </summary>
public class ConfigMarket : BNDataTable<ConfigMarketRecord>
{
}
