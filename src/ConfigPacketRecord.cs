/// <summary>
/// One packet.
/// </summary>
[System.Serializable]
public class ConfigPacketRecord
{
    public int id;
}
