using UnityEngine;

/// <summary>
/// Chest screen: a scroller of every chest in ConfigChest; the param, when given, marks the
/// rewards the player is looking for.
/// </summary>
public class GachaView : BaseView
{
    /// <summary>
    /// Null when the view was opened without a GachaViewParam.
    /// </summary>
    public GachaViewParam gachaViewParam;
    [SerializeField]
    private GachaViewScrollerControl gachaViewScrollerControl;

    public override void Setup(ViewParam param)
    {
        gachaViewParam = param as GachaViewParam;
        gachaViewScrollerControl.Setup();
    }
}
