/// <summary>
/// Config table of packet records, built on BNDataTable with no extra lookups.
/// </summary>
public class ConfigPacket : BNDataTable<ConfigPacketRecord>
{
    public ConfigPacket() : base() { }
}
