/*
 * Drives one token button on the collect-event screen: it shows the saved token count and two
 * badges, and forwards clicks to the owning view. The view creates these buttons and calls Setup
 * again whenever the saved data may have changed. Setup must run before a click, because the click
 * uses the view and index stored there.
 */
using DG.Tweening;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class GoTokenEvent : MonoBehaviour
{
    [SerializeField] private GameObject goNotify, goComplete;
    [SerializeField] private Image imgToken;
    [SerializeField] private Text txtToken;
   
    
    private CollectEventView collectEventView;
    private int indexToken;
    private ConfigCollectEventItemRecord configCollectEventItem = new ConfigCollectEventItemRecord();

    public void Setup(ConfigCollectEventItemRecord configCollectEventItem, int indexToken, CollectEventView collectEventView)
    {
        this.collectEventView = collectEventView;
        this.configCollectEventItem = configCollectEventItem;
        this.indexToken = indexToken;
        // Both badges and the count are reset first, so an item with no saved data shows 0 and no
        // badges.
        goComplete.SetActive(false);
        goNotify.SetActive(false);
        imgToken.sprite = SingletonMono<EventUIManager>.instance.dicSpriteEvent[configCollectEventItem.event_item_image];
        txtToken.text = 0.ToString();
        Dictionary<string, CollectEventData> dicCollectEventData = SingletonMono<DataAPIManager>.instance.GetCollectEventData();
        if(dicCollectEventData.ContainsKey(DataKeyUtilites.ToKey(configCollectEventItem.id)))
        {
            CollectEventData collectEventData = dicCollectEventData[DataKeyUtilites.ToKey(configCollectEventItem.id)];
            txtToken.text = collectEventData.amountToken.ToString();
            List<ConfigCollectIEventExchangeRecord> listConfigCollectIEventExchangeRecord = ConfigManager.configCollectIEventExchange.GetListConfigCollectEventItem(configCollectEventItem.exchange_id);
            foreach(ConfigCollectIEventExchangeRecord configCollectIEventExchangeRecord in listConfigCollectIEventExchangeRecord)
            {
                // The notify badge turns on if any exchange is both unclaimed and affordable. For
                // example, with 12 tokens, an unclaimed exchange needing 10 lights it.
                if(!collectEventData.listIdExchangeDone.Contains(configCollectIEventExchangeRecord.id)&&(collectEventData.amountToken>= configCollectIEventExchangeRecord.require_num_item))
                {
                    goNotify.SetActive(true);
                }
            }
            // Complete when the number of done ids reaches the exchange count. For example, 3 done
            // of 3 exchanges shows the complete mark.
            if(dicCollectEventData[DataKeyUtilites.ToKey(configCollectEventItem.id)].listIdExchangeDone.Count>= ConfigManager.configCollectIEventExchange.GetListConfigCollectEventItem(configCollectEventItem.exchange_id).Count)
            {
                goComplete.SetActive(true);
            }

        }
    }

    public void OnClickSelectToken()
    {
        // The stored index becomes the child index the view uses for its selection highlight.
        collectEventView.OnSelectToken(configCollectEventItem, indexToken);
    }
}
