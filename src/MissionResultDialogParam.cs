/// <summary>
/// Totals of a finished mission, shown by the win and lose dialogs.
/// </summary>
public class MissionResultDialogParam : DialogParam
{
    public int totalHeadShoot;
    public int totalMultiKill;
    public int totalCashHeadShoot;
}
