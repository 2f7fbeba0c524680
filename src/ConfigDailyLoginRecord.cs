/// <summary>
/// One day of the daily login rewards.
/// </summary>
[System.Serializable]
public class ConfigDailyLoginRecord
{
    public int id;
}
