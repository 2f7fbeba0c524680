/// <summary>
/// Empty base type for Show's parameter; the subclasses carry chest-opening, daily-login and
/// one-time-deal data.
/// </summary>
public class DialogParam
{
}

public class OpenChestDialogParam : DialogParam
{
    public OpenChestData openChestData;
}

public class DailyLoginDialogParam : DialogParam
{
    public ConfigDailyLoginRecord configDailyLogin;
}

public class OneTimeDealDialogParam : DialogParam
{
    public ConfigOneTimeDealScheduleRecord data;
    public int idOnTimeDeal;
}
