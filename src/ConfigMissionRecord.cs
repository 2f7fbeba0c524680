/// <summary>
/// One campaign mission.
/// </summary>
[System.Serializable]
public class ConfigMissionRecord
{
    public int id;
}
