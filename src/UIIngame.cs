using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The in-game messages: headshot cash and multiple kills.
/// </summary>
public class UIIngame : SingletonMono<UIIngame>
{
    public Text txtHeadShot;
    public Text txtMultipleKill;

    public void OnHeadShot(int cash)
    {
        txtHeadShot.gameObject.SetActive(true);
        txtHeadShot.text = "HEADSHOT +" + cash;
    }

    public void OnMultipleKill(int count, bool isHeadShot)
    {
        txtMultipleKill.gameObject.SetActive(true);
        txtMultipleKill.text = count + " KILLS" + (isHeadShot ? " HEADSHOT" : "");
    }

    /// <summary>
    /// Hides every in-game message, as at the end of the mission.
    /// </summary>
    public void SetActionFalseAllUIInGame()
    {
        txtHeadShot.gameObject.SetActive(false);
        txtMultipleKill.gameObject.SetActive(false);
    }
}
