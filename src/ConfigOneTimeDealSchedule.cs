/*
 * Schedules one-time deals by mission progress. The table picks the row with the highest
 * mission_unlock the player has reached. That row then picks, at random, one deal from its list
 * whose gun purchase is not yet in the player's weapon data.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

[System.Serializable]
public class ConfigOneTimeDealScheduleRecord
{
    public int id;
    public int mission_unlock;
    public string one_time_deal_list;

    /// <summary>
    /// Returns -1 when the list is empty or every listed gun deal is already owned.
    /// </summary>
    public int GetIdOneTimeDeal()
    {
        List<int> listID = new List<int>();
        List<int> listPurchaseAvailable = new List<int>();
        if (one_time_deal_list == string.Empty)
        {
            return -1;
        }

        // Each ';'-separated part goes through int.Parse, so a non-numeric or empty part, such as
        // one left by a trailing ';', throws.
        string[] one_time_deal_parts = one_time_deal_list.Split(';');
        Array.ForEach(one_time_deal_parts, idOneTimeDeal =>
        {
            listID.Add(int.Parse(idOneTimeDeal));
        });

        foreach (var id in listID)
        {
			var purchaseId = ConfigManager.configOneTimeDeal.GetRecord(id).purchase_id;
			// Only the first gun purchase counts; a deal with no gun purchase is never offered.
			ConfigPurchaseRecord configPurchase = ConfigManager.configPurchase.GetListPurchaseID(purchaseId).Find(purchase => purchase.buy_object_type == ObjectType.gun);
            if (configPurchase != null)
            {
                if (!SingletonMono<DataAPIManager>.instance.GetWeaponAvailableData().ContainsKey(DataKeyUtilites.ToKey(configPurchase.buy_object_id)))
                {
                    listPurchaseAvailable.Add(id);
                }
            }
        }
        // Random.Range with int bounds excludes the max, so any index from 0 to Count-1 can be
        // picked.
        return listPurchaseAvailable.Count > 0 ? listPurchaseAvailable[UnityEngine.Random.Range(0, listPurchaseAvailable.Count)] : -1;
    }
}
public class ConfigOneTimeDealSchedule : BNDataTable<ConfigOneTimeDealScheduleRecord>
{
    public ConfigOneTimeDealSchedule() : base() { }

    /// <summary>
    /// With unlocks 0, 5 and 10 and idMisson 7, rows 0 and 5 qualify and the row with unlock 5 is
    /// returned. On ties, Find returns the first such row in table order.
    /// </summary>
    public ConfigOneTimeDealScheduleRecord GetOneTimeDeal(int idMisson)
    {
        List<ConfigOneTimeDealScheduleRecord> listMatchMissionUnlock = new List<ConfigOneTimeDealScheduleRecord>();
        foreach (var record in records)
        {
            if (record.mission_unlock <= idMisson)
            {
                listMatchMissionUnlock.Add(record);
            }
        }
        // Starting at 0 means that when no row qualifies, Find matches nothing and null is
        // returned.
        int maxMissionUnlock = 0;
        foreach (var record in listMatchMissionUnlock)
        {
            if (record.mission_unlock >= maxMissionUnlock)
            {
                maxMissionUnlock = record.mission_unlock;
            }
        }
        return listMatchMissionUnlock.Find(x => x.mission_unlock == maxMissionUnlock);

    }
}
