/*
 * Shows one exchange offer for the selected token item: its token cost, its pooled reward icons,
 * and a claim button or a DONE state from saved data. Setup must run first, because it stores the
 * exchange, the owning view and the reward list that claiming later uses. A claim marks the
 * exchange done, saves it, and only on success starts a coroutine that collects and animates the
 * rewards. After that, the token buttons are refreshed and the row moves to the bottom.
 */
using DG.Tweening;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class GoTradeRewardEvent : MonoBehaviour
{
    [SerializeField] private GameObject itemRewardEvent;
    [SerializeField] private RectTransform containerItemRewardEvent;
    [SerializeField] private Text txtNumToken;
    [SerializeField] private Image imgToken;
    [SerializeField]private GameObject goBtnClaim;
    [SerializeField] private Text txtClaim;
    private ConfigCollectIEventExchangeRecord configCollectIEventExchange;
    private CollectEventView collectEventView;
    /// <summary>
    /// Exchange id, read by the view to sink claimed rows to the bottom.
    /// </summary>
    public int idGoTradeReward;

    public GoTradeEventPrefabParticles goTradeEventPrefabParticles;
    private List<ItemRewardEvent> listPrefabReward = new List<ItemRewardEvent>();
    private List<RewardData> listRewardData = new List<RewardData>();
    /// <summary>
    /// Holds whatever GetCollectEventData returned at the last Setup; claims look up and change
    /// entries through it.
    /// </summary>
    private Dictionary<string, CollectEventData> dicCollectEventData =  new Dictionary<string, CollectEventData>();
    
    public void Setup(ConfigCollectIEventExchangeRecord configCollectIEventExchange, CollectEventView collectEventView)
    {
        goTradeEventPrefabParticles.limitBottom = collectEventView.limitBottom;
        goTradeEventPrefabParticles.limitTop = collectEventView.limitTop;
        this.configCollectIEventExchange = configCollectIEventExchange;
        this.collectEventView = collectEventView;
        idGoTradeReward = configCollectIEventExchange.id;
        dicCollectEventData = SingletonMono<DataAPIManager>.instance.GetCollectEventData();
        // Cleared on each Setup so a claim grants only the rewards of the exchange shown now.
        listRewardData.Clear();
        // With no saved data, or too few tokens, the button stays hidden with the text "CLAIM".
        goBtnClaim.SetActive(false);
        txtClaim.text = "CLAIM";
        listPrefabReward.ForEach(ls => {ls.gameObject.SetActive(false);});
        txtNumToken.text = configCollectIEventExchange.require_num_item.ToString();
        // Uses the view's currently selected item, so the view must set it before calling this.
        imgToken.sprite = SingletonMono<EventUIManager>.instance.dicSpriteEvent[collectEventView.currentConfigCollectEventItem.event_item_image];
        if(dicCollectEventData.ContainsKey(DataKeyUtilites.ToKey(collectEventView.currentConfigCollectEventItem.id)))
        {
            CollectEventData collectEventData = dicCollectEventData[DataKeyUtilites.ToKey(collectEventView.currentConfigCollectEventItem.id)];
            if (collectEventData.listIdExchangeDone.Contains(configCollectIEventExchange.id))
            {
                txtClaim.text = "DONE";
            }
            else if(collectEventData.amountToken>=configCollectIEventExchange.require_num_item)
            {
                goBtnClaim.SetActive(true);
            }
        }

        List<RewardConfigData> listRewardConfigData = configCollectIEventExchange.GetListRewardData();
        // Reward icons are pooled like the view's rows: only the shortfall is spawned and extra
        // icons stay hidden.
        if(listPrefabReward.Count<listRewardConfigData.Count)
        {
            int countSpawn = listRewardConfigData.Count-listPrefabReward.Count;
            for(int i = 0; i< countSpawn; i++)
            {
                GameObject obj = Instantiate(itemRewardEvent, containerItemRewardEvent,false);
                ItemRewardEvent itemReward = obj.GetComponent<ItemRewardEvent>();
                listPrefabReward.Add(itemReward);
            }
        }
        for(int i = 0; i< listRewardConfigData.Count; i++)
        {
            listPrefabReward[i].gameObject.SetActive(true);
            RewardConfigData rewardConfigData = listRewardConfigData[i]; 
            RewardData rewardData = SingletonMono<RewardController>.instance.GetRewardData(
                rewardConfigData.rewardObjectType, rewardConfigData.rewardObjectID, rewardConfigData.rewardAmount,
                rewardConfigData.rewardAmount);
            listRewardData.Add(rewardData);
            listPrefabReward[i].Setup(rewardData);
        }
    }

    /// <summary>
    /// Marks the exchange claimed in the shared data, saves it, then grants the rewards once the
    /// save succeeds.
    /// </summary>
    public void OnClickClaim()
    {
        if(dicCollectEventData.ContainsKey(DataKeyUtilites.ToKey(collectEventView.currentConfigCollectEventItem.id)))
        {
            if(!dicCollectEventData[DataKeyUtilites.ToKey(collectEventView.currentConfigCollectEventItem.id)].listIdExchangeDone.Contains(configCollectIEventExchange.id))
            {
                CollectEventData collectEventData = dicCollectEventData[DataKeyUtilites.ToKey(collectEventView.currentConfigCollectEventItem.id)];
                collectEventData.listIdExchangeDone.Add(configCollectIEventExchange.id);
                // The done id is added before saving, so a second tap during the save fails the
                // Contains check and does not claim twice.
                SingletonMono<SystemUIControl>.instance.ToggleLoadingImage(true);
                SingletonMono<DataAPIManager>.instance.UpdateCollectEventData(DataKeyUtilites.ToKey(collectEventData.idToken), collectEventData, isOk =>  {
                    SingletonMono<SystemUIControl>.instance.ToggleLoadingImage(false);
                    if(isOk)
                    {
                        // Only a saved claim locks the row as done and grants the rewards.
                        goBtnClaim.SetActive(false);
                        txtClaim.text ="DONE";
                        // The coroutine is started by its name string, so renaming
                        // DelayCollectReward also requires changing this text.
                        StartCoroutine("DelayCollectReward");
                    }
                    else
                    {
                        // A claim that was not saved is taken back, so the row can be claimed again.
                        collectEventData.listIdExchangeDone.Remove(configCollectIEventExchange.id);
                    }
                });
            }
        }
    }

    private IEnumerator DelayCollectReward()
    {
        SingletonMono<SystemUIControl>.instance.ToggleLoadingImage(true);
        // The reward save request runs in the background; the effects below start without waiting
        // for its result.
        SingletonMono<DataAPIManager>.instance.CollectRewardObjectData(listRewardData,isOk =>
        {
            SingletonMono<SystemUIControl>.instance.ToggleLoadingImage(false);
        });
        for(int i = 0; i< listRewardData.Count; i++)
        {
            // One reward effect is spawned per reward, 0.1 s apart, so three rewards take about
            // 0.3 s.
            SingletonMono<RewardController>.instance.SpawnPrefabRewardTheme(listRewardData[i], GetComponent<RectTransform>().position, 0.5f);
            yield return new WaitForSeconds(0.1f);
        }
        // Refreshes token badges after the claim, then moves this row last to match the view's
        // order for claimed rows.
        collectEventView.CheckCompleteTypeToken();
        transform.SetAsLastSibling();
    }
}
