/// <summary>
/// One mission on the campaign map.
/// </summary>
[System.Serializable]
public class ConfigMapMissionRecord
{
    public int id;
}

public class ConfigMapMission : BNDataTable<ConfigMapMissionRecord>
{
}
