/*
 * Prepares the home screen and keeps its notify badges and event countdown current. Setup runs the
 * daily login checks, collects the campaign missions unlocked so far and reads the free campaign
 * reward time, then decides whether the campaign, event and coming-soon markers show. The button
 * handlers switch views or open dialogs through the ViewManager and DialogManager singletons.
 * Update counts down to the event start while isCountDown is set.
 */
using System;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class HomeView : BaseView
{
    [SerializeField]
    private GameObject goNotifyCampaign;
    [SerializeField]
    private GameObject goNotifyEvent;
    [SerializeField]
    private GameObject goCommingSoonEvent;
    [SerializeField]
    private Image imgEvent;
    [SerializeField]
    private Text txtTimeStartEvent;
    /// <summary>
    /// Set once the campaign badge has been shown, so CheckClaimRewardCampaign does not show it
    /// again until Setup clears the flag.
    /// </summary>
    private bool isCanClaimReward = false;
    private DateTime nextTimeFree;
    private TimeSpan offsetTimeLogin;
	private Dictionary<string, CampaignDateTimeData> dicCampaignDateTimeData = new Dictionary<string, CampaignDateTimeData>();
	/// <summary>
	/// Map mission configs whose id is at or below the current campaign id.
	/// </summary>
	List<ConfigMapMissionRecord> listConfigMapMission = new List<ConfigMapMissionRecord>();
    /// <summary>
    /// Event start time read from the server event config; Update counts down to it.
    /// </summary>
    private DateTime timeCountDownEvent;
    private bool isCountDown = false;
    public override void Setup(ViewParam param)
    {
        SingletonMono<BootLoaderManager>.instance.CheckDailyLogin();
        SingletonMono<BootLoaderManager>.instance.CheckDailyLoginShop();
        // All badges and flags are reset first because Setup can run again on the same instance.
        isCountDown = false;
        goCommingSoonEvent.SetActive(true);
        goNotifyEvent.SetActive(false);
        goNotifyCampaign.SetActive(false);
        isCanClaimReward = false;
		listConfigMapMission.Clear();
		foreach (ConfigMapMissionRecord config in ConfigManager.configMapMission.records)
		{
			if (config.id <= SingletonMono<DataAPIManager>.instance.GetIdCurrentCampaign())
			{
				listConfigMapMission.Add(config);
			}
		}

        // If no campaign time data is returned, the dictionary from the previous Setup call, or
        // the empty one it starts with, is used.
        if (SingletonMono<DataAPIManager>.instance.GetDateTimeCampaign() != null)
        {
            dicCampaignDateTimeData = SingletonMono<DataAPIManager>.instance.GetDateTimeCampaign();

        }

        if (dicCampaignDateTimeData.ContainsKey(DataKeyUtilites.ToKey((int)CampaignRewardType.Free)))
        {
            nextTimeFree = DateTime.Parse(dicCampaignDateTimeData[DataKeyUtilites.ToKey((int)CampaignRewardType.Free)].timeLeftToOpenChest);
            // Offset from the end of the free chest's day (23:59:59) to the current game time.
            offsetTimeLogin = SingletonMono<GameTimestampManager>.instance.GetCurrentTime() - new DateTime(nextTimeFree.Year, nextTimeFree.Month, nextTimeFree.Day, 23, 59, 59);
        }
        // If no free entry exists, nextTimeFree stays at DateTime.MinValue, which counts as
        // already passed in the claim check.
        CheckClaimRewardCampaign();
        if (SingletonMono<EventUIManager>.instance.dicSpriteEvent.ContainsKey("Image_Event"))
        {
            imgEvent.sprite = SingletonMono<EventUIManager>.instance.dicSpriteEvent["Image_Event"];
        }
        if (SingletonMono<EventLogManager>.instance.CheckHaveEvent())
        {
            // While waiting for the event to start, the coming-soon marker stays on and Update
            // shows the countdown; once the event has started, the marker is hidden.
            if (SingletonMono<EventLogManager>.instance.CheckWaitingTimeStartEvent())
            {
                isCountDown = true;
                timeCountDownEvent = DateTime.Parse(ConfigManager.configServerEvent.time_start);
            }
            else
            {
                goCommingSoonEvent.SetActive(false);
            }
        }
        if (CheckNotifyEvent())
        {
            goNotifyEvent.SetActive(true);
        }
    }
    public override void OnHide()
    {
        
    }
    public override void OnShow()
    {
        // The tutorial is started only when the player is at tutorial step 0 or 2.
        if(SingletonMono<TutorialManager>.instance.CheckStepTutorial(0)||SingletonMono<TutorialManager>.instance.CheckStepTutorial(2))
        {
            SingletonMono<TutorialManager>.instance.SetCameraUI(true);
            SingletonMono<TutorialManager>.instance.StartBigStep();
        }
    }
    private void CheckClaimRewardCampaign()
    {
        // The badge shows only after the free time has passed and more than one mission is
        // unlocked. Once shown, it stays on while isCanClaimReward is true.
        if (nextTimeFree > SingletonMono<GameTimestampManager>.instance.GetCurrentTime())
        {
            goNotifyCampaign.SetActive(false);
        }
        else
        {
			if (!isCanClaimReward && listConfigMapMission.Count > 1)
            {
                isCanClaimReward = true;
                goNotifyCampaign.SetActive(true);
            }
        }
    }
    public override void OnBackAndroid()
    {
        base.OnBackAndroid();
        SingletonMono<SoundManager>.instance.ButtonSFX();
		SingletonMono<DialogManager>.instance.ShowDialog(DialogIndex.QuitDialog);
    }
    public void OnWeaponView()
    {
        SingletonMono<ViewManager>.instance.SwitchView(ViewIndex.WeaponView);
    }
    public void OnGachaView()
    {
        SingletonMono<ViewManager>.instance.SwitchView(ViewIndex.GachaView);
    }
    public void OnShopView()
    {
        SingletonMono<ViewManager>.instance.SwitchView(ViewIndex.ShopView);
    }
    public void OnAchievementDialog()
    {
        SingletonMono<ViewManager>.instance.SwitchView(ViewIndex.AchievementView);
    }
    public void OnQuestView()
    {
        SingletonMono<ViewManager>.instance.SwitchView(ViewIndex.QuestView);
    }

    public void OnOfflineView()
    {
        SingletonMono<ViewManager>.instance.SwitchView(ViewIndex.OfflineView);
    }
     public void ShowShop(int index)
    {
        // index is cast to TypeContainInShop, so it must match that enum's values.
        SingletonMono<ViewManager>.instance.SwitchView(ViewIndex.ShopView, new ShopviewParam() { typeContainInShop = (TypeContainInShop)index });
    }
    public void OnClickDaily()
    {
        SingletonMono<DialogManager>.instance.ShowDialog(DialogIndex.DailyLoginDialog);
    }
    public void OnEventView() {
        if(SingletonMono<EventLogManager>.instance.CheckHaveEvent()){
            // Event types other than Progress and Collect open no view.
            switch (ConfigManager.configServerEvent.event_type)
            {
                case TypeEvent.Progress:
                    SingletonMono<ViewManager>.instance.SwitchView(ViewIndex.ProgressEventView);
                    break;
                case TypeEvent.Collect:
                    SingletonMono<ViewManager>.instance.SwitchView(ViewIndex.CollectEventView);
                    break;
            }
        }
    }
    /// <summary>
    /// Returns true when any collect event entry has an exchange that is not yet done and whose
    /// required item count is met by that entry's token amount. For example, 10 tokens meet an
    /// exchange needing 8, unless its id is already in listIdExchangeDone.
    /// </summary>
    bool CheckNotifyEvent(){
            bool check = false;
            if(SingletonMono<EventLogManager>.instance.CheckHaveEvent()){
                if(SingletonMono<DataAPIManager>.instance.GetCollectEventData().Count>0){
                     foreach(KeyValuePair<string,CollectEventData> pair in SingletonMono<DataAPIManager>.instance.GetCollectEventData())
                     {
                         ConfigCollectEventItemRecord configCollectEventItem = ConfigManager.configCollectEventItem.GetRecord(pair.Value.idToken);
                         List<ConfigCollectIEventExchangeRecord> listConfigCollectIEventExchangeRecord = ConfigManager.configCollectIEventExchange.GetListConfigCollectEventItem(configCollectEventItem.exchange_id);
                         foreach(ConfigCollectIEventExchangeRecord record in listConfigCollectIEventExchangeRecord){
                             if((!pair.Value.listIdExchangeDone.Contains(record.id))&&(pair.Value.amountToken>=record.require_num_item)){
                                 check = true;
                             }
                         }
                     
                     }
                }
            }
            return check;
    }

    private void Update()
    {
        if (isCountDown)
        {
            if (timeCountDownEvent > SingletonMono<GameTimestampManager>.instance.GetCurrentTime())
            {
                TimeSpan timeSpan = timeCountDownEvent - SingletonMono<GameTimestampManager>.instance.GetCurrentTime();
                // At 24 hours or more, only whole days are shown. For example, 50 hours gives 2
                // and "days", and 30 hours gives 1 and "day".
                if (timeSpan.TotalHours >= 24)
                {
                    int day =(int)( timeSpan.TotalHours / 24);
                    if (day > 1)
                    {
                        txtTimeStartEvent.text = "Starts in: \n" + day + "days";
                    }
                    else
                    {
                        txtTimeStartEvent.text = "Starts in: \n" + day + "day";
                }
                }
                else
                {
                    // Under 24 hours, the hours are the floored total hours, followed by minutes
                    // and seconds. For example, 7 h 3 min 9 s gives 7, 3 and 9 before formatting.
                    txtTimeStartEvent.text = "Starts in: \n" + string.Format("{00:0#;00}", Mathf.Floor((float)timeSpan.TotalHours)) + ":" + string.Format("{00:0#;00}", timeSpan.Minutes) + ":" + string.Format("{00:0#;00}", timeSpan.Seconds);
                }
            }
            else
            {
                // When the start time is reached, the coming-soon marker is hidden. isCountDown
                // stays true, so this branch runs again each frame.
                if (goCommingSoonEvent.activeSelf)
                {
                    goCommingSoonEvent.SetActive(false);
                }
            }
        }
    }
}
