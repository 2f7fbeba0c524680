/*
 * Holds serializable data for player state (missions, event progress, owned objects, weapons) and
 * for rows of config tables. Each config table class derives from BNDataTable<T> and filters its
 * inherited records list by one id field. Some record types turn a delimited string column into
 * typed lists on demand, parsing it anew on each call. The *Data classes with a records list pair
 * with a table's record type.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

[Serializable]
public class MissionData
{
    public int id;
    public int star;
}

[Serializable]
public class PlayerEventData
{

    /// <summary>
    /// Both dictionaries are keyed by string; nothing in these classes sets or reads the keys.
    /// </summary>
    [SerializeField]
    public Dictionary<string, CollectEventData> dicCollectEventData = new Dictionary<string, CollectEventData>();

    [SerializeField]
    public Dictionary<string, ProgressEventData> dicProgressEventData = new Dictionary<string, ProgressEventData>();

    public string timeStartEvent;
}

[Serializable]
public class CollectEventData
{

    public int idToken;
    public int amountToken;

    [SerializeField]
    public List<int> listIdExchangeDone = new List<int>();
}

[Serializable]
public class ProgressEventData
{
    public int idProgressEvent;
    public bool isDone;
}

[Serializable]
public class ObjectData
{
    public ObjectType objectType;
    public int id;
    public int amount;
}

[Serializable]
public class PacketData
{
    public int idPacket;
}

[Serializable]
public class WeaponData
{
    public int id;
    public int level;
    public int damageUI;
    public float accuracyUI;
    public float criticalUI;
    public int weaponPower;
    public int idSkin;
}

[Serializable]
public class ConfigCollectEventRecord
{
    public int id;
    public string event_name;
    public string description;
    public int event_id;
    public int collect_item_id;
    public string event_image;
}

[Serializable]
public class ConfigCollectEventData
{
    [SerializeField]
    public List<ConfigCollectEventRecord> records;
}

public class ConfigCollectEvent : BNDataTable<ConfigCollectEventRecord>
{
    /// <summary>
    /// List.Find returns the first record whose event_id matches, or null when none does, so
    /// callers must check for null.
    /// </summary>
    public ConfigCollectEventRecord GetConfigCollectEvent(int event_id_)
    {
        return records.Find(x => x.event_id == event_id_);
    }
}

[Serializable]
public class ConfigCollectEventItemRecord
{
    public int id;
    public string item_name;
    public string description;
    public int collect_item_id;
    public int exchange_id;
    public string drop_campaign_list;
    public string event_item_image;
    public float drop_rate;

    /// <summary>
    /// Splits drop_campaign_list on ';' and parses each piece, so "3;7;12" gives [3, 7, 12]. An
    /// empty piece, as from a trailing ';' or an empty string, makes int.Parse throw a
    /// FormatException, and a null field throws before splitting.
    /// </summary>
    public List<int> GetListIdCampaign()
    {
        List<int> listID = new List<int>();
        string[] listCampaign = drop_campaign_list.Split(';');
        System.Array.ForEach(listCampaign, idCampaign =>
        {
            listID.Add(int.Parse(idCampaign));
        });
        return listID;
    }
}

[Serializable]
public class ConfigCollectEventItemData
{
    [SerializeField]
    public List<ConfigCollectEventItemRecord> records;
}

public class ConfigCollectEventItem : BNDataTable<ConfigCollectEventItemRecord>
{
    /// <summary>
    /// FindAll builds a new list on each call and returns an empty list, not null, when no record
    /// has this collect_item_id.
    /// </summary>
    public List<ConfigCollectEventItemRecord> GetListConfigCollectEventItem(int collect_item_id_)
    {
        return records.FindAll(x => x.collect_item_id == collect_item_id_);
    }
}

[Serializable]
public class ConfigCollectIEventExchangeRecord
{
    public int id;
    public int exchange_id;
    public int require_num_item;
    public string reward_list;

    /// <summary>
    /// Each ';'-separated entry must read "amount,type,id". For example, "100,2,5" yields
    /// rewardAmount 100, rewardObjectType (ObjectType)2 and rewardObjectID 5. An entry with fewer
    /// than three fields throws IndexOutOfRangeException, and fields beyond the third are ignored.
    /// </summary>
    public List<RewardConfigData> GetListRewardData()
    {
        List<RewardConfigData> listRewardRow = new List<RewardConfigData>();
        string[] listRewardData = this.reward_list.Split(';');
        foreach (string itemReward in listRewardData)
        {
            string[] listDataRecord = itemReward.Split(',');
            listRewardRow.Add(new RewardConfigData
            {
                rewardAmount = int.Parse(listDataRecord[0]),
                rewardObjectType = (ObjectType)int.Parse(listDataRecord[1]),
                rewardObjectID = int.Parse(listDataRecord[2])
            });
        }
        return listRewardRow;
    }
}

[Serializable]
public class ConfigCollectIEventExchangeData
{
    [SerializeField]
    public List<ConfigCollectIEventExchangeRecord> records;
}

public class ConfigCollectIEventExchange : BNDataTable<ConfigCollectIEventExchangeRecord>
{
    /// <summary>
    /// Despite its name, this filters the exchange records by exchange_id. It returns every reward
    /// tier of one exchange, or an empty list.
    /// </summary>
    public List<ConfigCollectIEventExchangeRecord> GetListConfigCollectEventItem(int exchange_id_)
    {
        return records.FindAll(x => x.exchange_id == exchange_id_);
    }
}

/// <summary>
/// Declares no members, so all lookups on daily-login rows use what BNDataTable provides.
/// </summary>
public class ConfigDailyLogin : BNDataTable<ConfigDailyLoginRecord>
{

}

[Serializable]
public class ConfigDailyQuestRecord
{
    public int id;
    public int slot;
    public QuestType quest_type;
    public int quest_detail_id;

    public string reward_list;

    /// <summary>
    /// Uses the same "amount,type,id;..." format and throws in the same cases as the exchange
    /// record's parser.
    /// </summary>
    public List<RewardConfigData> GetListRewardData()
    {
        List<RewardConfigData> listRewardRow = new List<RewardConfigData>();
        string[] listRewardData = this.reward_list.Split(';');
        foreach (string itemReward in listRewardData)
        {
            string[] listDataRecord = itemReward.Split(',');
            listRewardRow.Add(new RewardConfigData
            {
                rewardAmount = int.Parse(listDataRecord[0]),
                rewardObjectType = (ObjectType)int.Parse(listDataRecord[1]),
                rewardObjectID = int.Parse(listDataRecord[2])
            });
        }
        return listRewardRow;
    }
}
