/// <summary>
/// Config table of mission records, built on BNDataTable with no extra lookups.
/// </summary>
public class ConfigMission : BNDataTable<ConfigMissionRecord>
{
    public ConfigMission() : base() { }
}
