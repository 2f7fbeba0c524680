using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;

/// <summary>
/// Start of the menu scene: loads the config behind LoadingView, then the player's data, then shows
/// HomeView once the event data is settled.
/// </summary>
public class BootLoaderManager : SingletonMono<BootLoaderManager>
{
    public bool isInitDataCompleted;
    public LoadingView loadingView;

    /// <summary>
    /// Set by the config callback, which may run on another thread.
    /// </summary>
    private volatile bool isConfigLoaded;

    private IEnumerator Start()
    {
        SingletonMono<ConfigManager>.instance.Init(() => isConfigLoaded = true);
        yield return new WaitUntil(() => isConfigLoaded);
        bool isLoadingShown = false;
        loadingView.Show(null, () => isLoadingShown = true);
        yield return new WaitUntil(() => isLoadingShown);
        loadingView.ActionWithParam(0.5f);
        SingletonMono<DataAPIManager>.instance.LoadPlayerData();
        PlayerInfo playerInfo = SingletonMono<DataAPIManager>.instance.GetPlayerInfo();
        SingletonMono<TutorialManager>.instance.isDoneTutorial = playerInfo.isDoneTutorial;
        SingletonMono<TutorialManager>.instance.currentBigStep = playerInfo.currentBigStep;
        isInitDataCompleted = true;
        yield return new WaitUntil(() => SingletonMono<EventLogManager>.instance.isInitEventCompleted);
        loadingView.ActionWithParam(1f);
        SingletonMono<ViewManager>.instance.SwitchView(ViewIndex.HomeView, () => loadingView.Hide());
    }

    private string GetToday()
    {
        return SingletonMono<GameTimestampManager>.instance.GetCurrentTime().ToString("yyyy-MM-dd", CultureInfo.InvariantCulture);
    }

    /// <summary>
    /// On the first call of a day, shows the daily login reward of the next login day; the days
    /// cycle through the table.
    /// </summary>
    public void CheckDailyLogin()
    {
        PlayerInfo playerInfo = SingletonMono<DataAPIManager>.instance.GetPlayerInfo();
        string today = GetToday();
        if (playerInfo.dateLastDailyLogin == today)
        {
            return;
        }
        playerInfo.dateLastDailyLogin = today;
        playerInfo.dayDailyLogin++;
        SingletonMono<DataAPIManager>.instance.SavePlayerInfo(null);
        List<ConfigDailyLoginRecord> records = ConfigManager.configDailyLogin.records;
        if (records.Count > 0)
        {
            ConfigDailyLoginRecord record = records[(playerInfo.dayDailyLogin - 1) % records.Count];
            SingletonMono<DialogManager>.instance.ShowDialog(DialogIndex.DailyLoginDialog, new DailyLoginDialogParam { configDailyLogin = record });
        }
    }

    /// <summary>
    /// On the first call of a day, offers the one-time deal scheduled for the current campaign, if
    /// any.
    /// </summary>
    public void CheckDailyLoginShop()
    {
        PlayerInfo playerInfo = SingletonMono<DataAPIManager>.instance.GetPlayerInfo();
        string today = GetToday();
        if (playerInfo.dateLastDailyShop == today)
        {
            return;
        }
        playerInfo.dateLastDailyShop = today;
        SingletonMono<DataAPIManager>.instance.SavePlayerInfo(null);
        ConfigOneTimeDealScheduleRecord schedule = ConfigManager.configOneTimeDealSchedule.GetOneTimeDeal(SingletonMono<DataAPIManager>.instance.GetIdCurrentCampaign());
        if (schedule == null)
        {
            return;
        }
        int idOneTimeDeal = schedule.GetIdOneTimeDeal();
        if (idOneTimeDeal != -1)
        {
            SingletonMono<DialogManager>.instance.ShowDialog(DialogIndex.OneTimeDealDialog, new OneTimeDealDialogParam { data = schedule, idOnTimeDeal = idOneTimeDeal });
        }
    }
}
