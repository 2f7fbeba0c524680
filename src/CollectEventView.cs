/*
 * Runs a collect-event screen that shows the event's name, description, image and a live countdown
 * to the server end time. Setup builds one token button and one description row per event item on
 * its first run only, then selects the first token. Selecting a token fills a pooled list of
 * exchange rows for that item and pushes already-claimed rows to the bottom. Token buttons and
 * exchange rows call back into this view, and exchange rows read currentConfigCollectEventItem, so
 * it must be set before they are set up. When the countdown runs out, the screen switches to the
 * home view.
 */
using DG.Tweening;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class CollectEventView : BaseView
{
    [SerializeField] private RectTransform rectImgSelected;
    [SerializeField] private Text txtEventName, txtDescriptionEvent, txtDayLeftEvent;
    [SerializeField] private Image imgEvent;
    [SerializeField] private GameObject goDescriptionToken, goTradeRewardEvent, goTokenEvent;
    [SerializeField] private RectTransform containerTokenEvent, containerTradeRewardEvent, containerDescriptionTokenEvent;
    /// <summary>
    /// Guards the one-time creation of token buttons and description rows, so later Setup calls
    /// only refresh them.
    /// </summary>
    private bool isLoadMissionInfo;
    /// <summary>
    /// The item whose exchanges are listed, read by each exchange row during its own Setup.
    /// </summary>
    [HideInInspector] public ConfigCollectEventItemRecord currentConfigCollectEventItem;
    /// <summary>
    /// Pool of exchange rows: it grows as needed and rows beyond the current count are hidden, not
    /// destroyed.
    /// </summary>
    private List<GoTradeRewardEvent> listGoTradeRewardEvent = new List<GoTradeRewardEvent>();
    private List<GoTokenEvent> listGoTokenEvent = new List<GoTokenEvent>();
    private DateTime timeEndEvent;
    private List<ConfigCollectEventItemRecord> listConfigCollectEventItem = new List<ConfigCollectEventItemRecord>();

    /// <summary>
    /// World-space band passed to each exchange row's particle component, which hides its particles
    /// outside it.
    /// </summary>
    public RectTransform limitTop, limitBottom;
    
    public override void Setup(ViewParam param)
    {
        base.Setup(param);
        timeEndEvent = DateTime.Parse(ConfigManager.configServerEvent.time_end);
        ConfigCollectEventRecord configCollectEvent = ConfigManager.configCollectEvent.GetConfigCollectEvent(ConfigManager.configServerEvent.event_id);
        txtEventName.text = configCollectEvent.event_name;
        txtDescriptionEvent.text = configCollectEvent.description;
        imgEvent.sprite = SingletonMono<EventUIManager>.instance.dicSpriteEvent[configCollectEvent.event_image];
        if(!isLoadMissionInfo)
        {
            // Token buttons and this list are filled in the same order, so CheckCompleteTypeToken
            // can pair them by index.
            listConfigCollectEventItem = ConfigManager.configCollectEventItem.GetListConfigCollectEventItem(configCollectEvent.collect_item_id);
            foreach(ConfigCollectEventItemRecord configCollectEventItem in listConfigCollectEventItem)
            {
                GameObject goToken = Instantiate(goTokenEvent, containerTokenEvent);
                GoTokenEvent goTokenEventComp = goToken.GetComponent<GoTokenEvent>();
                listGoTokenEvent.Add(goTokenEventComp);
                GameObject goDescription = Instantiate(goDescriptionToken, containerDescriptionTokenEvent);
                GoDescriptionTokenEvent goDescriptionTokenEvent = goDescription.GetComponent<GoDescriptionTokenEvent>();
                goDescriptionTokenEvent.Setup(configCollectEventItem);
            }
            isLoadMissionInfo = true;
        }
        // Selecting index 0 needs at least one event item; with an empty list this indexing
        // throws.
        OnSelectToken(listConfigCollectEventItem[0], 0);
        CheckCompleteTypeToken();
    }

    public void OnSelectToken(ConfigCollectEventItemRecord configCollectEventItem, int indexToken)
    {
        currentConfigCollectEventItem = configCollectEventItem;
        // The highlight is parented to the chosen token's child, so indexToken must match that
        // token's child order in the container.
        rectImgSelected.SetParent(containerTokenEvent.GetChild(indexToken));
        rectImgSelected.anchoredPosition =  Vector3.zero;
        List<ConfigCollectIEventExchangeRecord> listConfigCollectIEventExchangeRecord = ConfigManager.configCollectIEventExchange.GetListConfigCollectEventItem(configCollectEventItem.exchange_id);
        listGoTradeRewardEvent.ForEach(x => {
            x.gameObject.SetActive(false);
        });
        // Only the shortfall is spawned: with 3 pooled rows and 5 exchanges, 2 are added; with 5
        // pooled and 3 needed, none are.
        if(listGoTradeRewardEvent.Count<listConfigCollectIEventExchangeRecord.Count)
        {
            int countSpawn = listConfigCollectIEventExchangeRecord.Count-listGoTradeRewardEvent.Count;
            for(int i = 0; i<countSpawn; i++)
            {
                GameObject goTradeReward = Instantiate(goTradeRewardEvent, containerTradeRewardEvent, false);
                GoTradeRewardEvent goTradeRewardEventComp = goTradeReward.GetComponent<GoTradeRewardEvent>();
                listGoTradeRewardEvent.Add(goTradeRewardEventComp);
            }
        }
        for (int i = 0; i < listConfigCollectIEventExchangeRecord.Count; i++)
        {
            listGoTradeRewardEvent[i].gameObject.SetActive(true);
            listGoTradeRewardEvent[i].Setup(listConfigCollectIEventExchangeRecord[i], this);
            // Resetting sibling order to config order undoes moves from an earlier selection
            // before claimed rows are sunk below.
            listGoTradeRewardEvent[i].transform.SetSiblingIndex(i);
        }
        if(SingletonMono<DataAPIManager>.instance.GetCollectEventData().ContainsKey(DataKeyUtilites.ToKey(currentConfigCollectEventItem.id)))
        {
            foreach(GoTradeRewardEvent goTradeRewardEvent in listGoTradeRewardEvent)
            {
                // Rows whose exchange id is in the saved done list move to the end one by one, so
                // claimed rows keep their relative order at the bottom.
                if(SingletonMono<DataAPIManager>.instance.GetCollectEventData()[DataKeyUtilites.ToKey(currentConfigCollectEventItem.id)].listIdExchangeDone.Contains(goTradeRewardEvent.idGoTradeReward))
                {
                    goTradeRewardEvent.transform.SetAsLastSibling();
                }
            }
        }
    }



    /// <summary>
    /// Refreshes every token button's count and badges. It is called again after rewards are
    /// collected so the badges follow the new saved state.
    /// </summary>
    public void CheckCompleteTypeToken()
    {
        for (int i = 0; i < listGoTokenEvent.Count; i++)
        {
            listGoTokenEvent[i].Setup(listConfigCollectEventItem[i], i, this);   
        }
    }

    private void Update()
    {
        if(timeEndEvent>SingletonMono<GameTimestampManager>.instance.GetCurrentTime())
        {
            // Both reads take the current game time, so the remaining span can differ slightly
            // from the check just above.
            TimeSpan subEventTime = timeEndEvent - SingletonMono<GameTimestampManager>.instance.GetCurrentTime();
            if(subEventTime.TotalHours>=24)
            {
                // The cast applies to TotalHours before the division, so this is integer division:
                // 50.5 hours gives 50 / 24 = 2.
                int day = (int)subEventTime.TotalHours/24;
                if(day > 1)
                {
                    txtDayLeftEvent.text = "Ends in: "+day +"days";
                }
                else
                {
                    txtDayLeftEvent.text = "Ends in: "+day +"day";
                }
                
            }
            else
            {
                // Under a day, the hours, minutes and seconds are each padded to two digits: 3 h 7
                // m 9 s shows as "03:07:09".
                txtDayLeftEvent.text = "Ends in: " + string.Format("{00:0#;00}", Mathf.Floor((float)subEventTime.TotalHours))+":" + string.Format("{00:0#;00}", subEventTime.Minutes) + ":" + string.Format("{00:0#;00}", subEventTime.Seconds);
                
            }
        }
        else
        {
            // Once the end time has passed, the view goes home; the callback drops this view from
            // the back list and clears the event data.
            SingletonMono<ViewManager>.instance.SwitchView(ViewIndex.HomeView, () => {
                SingletonMono<SystemUIControl>.instance.topBarControl.listViewToBack.Remove(viewIndex);
                SingletonMono<EventLogManager>.instance.OnClearEventData();
            });
        }
    }

    public override void OnBackAndroid()
    {
        base.OnBackAndroid();
        if (SingletonMono<TutorialManager>.instance.isDoneTutorial)
        {
            SingletonMono<SoundManager>.instance.ButtonSFX();
            List<ViewIndex> listViewToBack = SingletonMono<SystemUIControl>.instance.topBarControl.listViewToBack;
            // The list must hold at least one entry. With [Home, Event], the view switches to Home
            // and the list becomes [Home].
            ViewIndex viewIndexToBack = listViewToBack[listViewToBack.Count - 1];
            if (listViewToBack.Count > 1)
            {
                SingletonMono<ViewManager>.instance. SwitchView(listViewToBack[listViewToBack.Count - 2]);
            }
            // The last entry is removed even when there was no earlier view to switch to.
            listViewToBack.Remove(viewIndexToBack);
        }
    }
}
