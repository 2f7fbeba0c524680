/// <summary>
/// One vehicle kind and its prefab under InGame/Transporter.
/// </summary>
[System.Serializable]
public class ConfigTransportRecord
{
    public int id;
    public string prefab_name;
}

public class ConfigTransport : BNDataTable<ConfigTransportRecord>
{
}
