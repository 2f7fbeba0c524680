/*
 * Turns campaign results into collectable event tokens. SetupEvent loads the collect event's
 * config and starts downloading its banner and item sprites. DataProgress is subscribed by
 * EventLogManager and receives each broadcast payload. For a Collect payload whose campaign id
 * appears in an item's campaign list, it rolls that item's drop rate, plays the reward effect and
 * adds one token to the item's saved count. The DataEventCollect classes are the payloads, told
 * apart by their typeEvent field rather than by runtime type.
 */
using System.Collections.Generic;
using UnityEngine;

public class EventCollect : EventObject
{
    /// <summary>
    /// Last Collect payload received; it is only read inside DataProgress.
    /// </summary>
    TypeEventCollectData typeEventCollectData;
    ConfigCollectEventRecord configCollectEvent;
    /// <summary>
    /// Items of the current event, filled by SetupEvent; the list stays empty until then, so a
    /// payload arriving earlier finds no record and drops nothing.
    /// </summary>
    List<ConfigCollectEventItemRecord> listConfigCollectEventItem = new List<ConfigCollectEventItemRecord>();

    public override void SetupEvent()
    {
        configCollectEvent = ConfigManager.configCollectEvent.GetConfigCollectEvent(ConfigManager.configServerEvent.event_id);
        EventUIManager.instance.Createsprite(configCollectEvent.event_image, 512, 512);
        listConfigCollectEventItem = ConfigManager.configCollectEventItem.GetListConfigCollectEventItem(configCollectEvent.collect_item_id);
        foreach(var item in listConfigCollectEventItem)
        {
            EventUIManager.instance.Createsprite(item.event_item_image, 128, 128);
        }
    }

    public override void DataProgress(DataEventCollect data)
    {
        // Payloads arriving before the event's start time are ignored entirely, so no token is
        // counted early.
        if (EventLogManager.instance.CheckWaitingTimeStartEvent()) return;
        if (data.typeEvent == TypeEvent.Collect)
        {
            // Senders must pair TypeEvent.Collect with a TypeEventCollectData object, or this cast
            // throws InvalidCastException.
            typeEventCollectData = (TypeEventCollectData)data;
            // The first item whose campaign list includes the campaign id wins; a campaign mapped
            // to no item drops nothing.
            var record = listConfigCollectEventItem.Find(x => x.GetListIdCampaign().Contains(typeEventCollectData.idCampaign));
            if(record != null)
            {
                // drop_rate is a percentage: with drop_rate 30, a roll from 0 to 100 passes only
                // at 30 or below, about a 30% chance.
                if (Random.value * 100 > record.drop_rate) return;
                // Createsprite fills the dictionary asynchronously, so a drop before the item sprite
                // has downloaded shows the effect without it and is still saved.
                Sprite sprite;
                EventUIManager.instance.dicSpriteEvent.TryGetValue(record.event_item_image, out sprite);
                RewardController.instance.SpawnPrefabRewardThemeEvent(sprite, 1, Vector3.zero, 2);
                // Tokens are keyed by the item's id; an existing entry is incremented, otherwise a
                // new one starts at 1.
                if (DataAPIManager.instance.GetCollectEventData().ContainsKey(DataKeyUtilites.ToKey(record.id)))
                {
                    CollectEventData collectEventData = DataAPIManager.instance.GetCollectEventData()[DataKeyUtilites.ToKey(record.id)];
                    collectEventData.amountToken++;
                    DataAPIManager.instance.UpdateCollectEventData(DataKeyUtilites.ToKey(record.id), collectEventData, null);
                }
                else
                {
                    CollectEventData collectEventData = 
                        new CollectEventData { 
                            idToken = record.id, 
                            amountToken = 1 
                    };
                    DataAPIManager.instance.UpdateCollectEventData(DataKeyUtilites.ToKey(record.id), collectEventData, null);
                }
            }
        }
    }
}

public class DataEventCollect
{
    public TypeEvent typeEvent;
}

public class TypeEventCollectData : DataEventCollect
{
    public int idCampaign;
}

public class TypeEventProgressData : DataEventCollect
{
    public int id;
}
