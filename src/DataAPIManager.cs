/*
 * Holds one PlayerInfo in memory and saves it whole as PlayerInfo.json. The getters return the
 * live objects and dictionaries, so a caller's changes through them stay in memory and reach disk
 * only at the next SavePlayerInfo. Every update method changes memory first and then saves.
 * LoadPlayerData replaces the whole object, so anything read before it refers to the discarded
 * instance.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Newtonsoft.Json;
using UnityEngine;

/// <summary>
/// The player's data, kept in memory and saved as JSON under persistentDataPath. Callbacks get true
/// when the save is written.
/// </summary>
public class DataAPIManager : SingletonMono<DataAPIManager>
{
    /// <summary>
    /// This empty PlayerInfo is used only until LoadPlayerData replaces it.
    /// </summary>
    private PlayerInfo playerInfo = new PlayerInfo();

    private string FilePath
    {
        get { return Path.Combine(Application.persistentDataPath, "PlayerInfo.json"); }
    }

    /// <summary>
    /// Reads the saved file; without one, a new player starts at level 1 with the default items,
    /// the first two guns equipped.
    /// </summary>
    public void LoadPlayerData()
    {
        if (File.Exists(FilePath))
        {
            // A saved file replaces memory as it is, and the default items are not added again.
            playerInfo = JsonConvert.DeserializeObject<PlayerInfo>(File.ReadAllText(FilePath));
            return;
        }
        playerInfo = new PlayerInfo { currentUserLevel = 1, idCurrentCampaign = 1 };
        foreach (ObjectData objectData in ConfigManager.configDefaultNewUser.listItemDefault)
        {
            // AddObject merges duplicates. For example, two default rows for the same non-gun id
            // with amounts 2 and 3 give one entry of 5, while a repeated gun is added only once.
            AddObject(objectData.objectType, objectData.id, objectData.amount);
        }
        // Slots take the first two guns in list order. For example, default guns 3, 7 and 9 put 3
        // in slot 1 and 7 in slot 2.
        List<ObjectData> listGun = ConfigManager.configDefaultNewUser.listItemDefault.FindAll(x => x.objectType == ObjectType.gun);
        if (listGun.Count > 0)
        {
            playerInfo.idWeaponSlot1 = listGun[0].id;
        }
        if (listGun.Count > 1)
        {
            playerInfo.idWeaponSlot2 = listGun[1].id;
        }
        // Writes the new player right away so the next launch reads the file instead of rebuilding
        // the defaults.
        SavePlayerInfo(null);
    }

    /// <summary>
    /// The callback runs synchronously after the attempt and may be null. Any exception from
    /// creating the directory or writing the file is logged and reported as false.
    /// </summary>
    public void SavePlayerInfo(Action<bool> callback)
    {
        bool isOk = true;
        try
        {
            Directory.CreateDirectory(Application.persistentDataPath);
            File.WriteAllText(FilePath, JsonConvert.SerializeObject(playerInfo));
        }
        catch (Exception e)
        {
            Debug.Log("Save player data failed: " + e.Message);
            isOk = false;
        }
        if (callback != null)
        {
            callback(isOk);
        }
    }

    public PlayerInfo GetPlayerInfo()
    {
        return playerInfo;
    }

    public PlayerEventData GetPlayerEventData()
    {
        return playerInfo.playerEventData;
    }

    public void UpdatePlayerEventData(PlayerEventData playerEventData, Action<bool> callback)
    {
        playerInfo.playerEventData = playerEventData;
        SavePlayerInfo(callback);
    }

    public Dictionary<string, CollectEventData> GetCollectEventData()
    {
        return playerInfo.playerEventData.dicCollectEventData;
    }

    public void UpdateCollectEventData(string key, CollectEventData collectEventData, Action<bool> callback)
    {
        // The indexer adds the key or overwrites an existing entry.
        playerInfo.playerEventData.dicCollectEventData[key] = collectEventData;
        SavePlayerInfo(callback);
    }

    public Dictionary<string, ProgressEventData> GetProgressEventData()
    {
        return playerInfo.playerEventData.dicProgressEventData;
    }

    public Dictionary<string, WeaponData> GetWeaponAvailableData()
    {
        return playerInfo.dicWeaponAvailable;
    }

    /// <summary>
    /// The weapons in slot 1 and slot 2, leaving out an empty slot.
    /// </summary>
    public List<WeaponData> GetAllWeaponEquipped()
    {
        List<WeaponData> listWeapon = new List<WeaponData>();
        if (GetWeaponDataSlot1() != null)
        {
            listWeapon.Add(GetWeaponDataSlot1());
        }
        if (GetWeaponDataSlot2() != null)
        {
            listWeapon.Add(GetWeaponDataSlot2());
        }
        return listWeapon;
    }

    public WeaponData GetWeaponDataSlot1()
    {
        WeaponData weaponData;
        // When the slot's id is not among the owned weapons, for example an unset slot,
        // TryGetValue leaves weaponData null.
        playerInfo.dicWeaponAvailable.TryGetValue(DataKeyUtilites.ToKey(playerInfo.idWeaponSlot1), out weaponData);
        return weaponData;
    }

    public WeaponData GetWeaponDataSlot2()
    {
        WeaponData weaponData;
        playerInfo.dicWeaponAvailable.TryGetValue(DataKeyUtilites.ToKey(playerInfo.idWeaponSlot2), out weaponData);
        return weaponData;
    }

    /// <summary>
    /// Adds each reward to what the player holds, then saves.
    /// </summary>
    public void CollectRewardObjectData(List<RewardData> listRewardData, Action<bool> callback)
    {
        // All rewards are added before a single save, so the callback runs once for the whole
        // list.
        foreach (RewardData rewardData in listRewardData)
        {
            AddObject(rewardData.objectType, rewardData.objectID, rewardData.amountReward);
        }
        SavePlayerInfo(callback);
    }

    /// <summary>
    /// A gun not yet owned becomes an available weapon at level 1; anything else adds to its held
    /// amount.
    /// </summary>
    private void AddObject(ObjectType objectType, int id, int amount)
    {
        // For guns the amount is ignored, and a gun already owned keeps its existing level.
        if (objectType == ObjectType.gun)
        {
            if (!playerInfo.dicWeaponAvailable.ContainsKey(DataKeyUtilites.ToKey(id)))
            {
                playerInfo.dicWeaponAvailable.Add(DataKeyUtilites.ToKey(id), new WeaponData { id = id, level = 1 });
            }
            return;
        }
        // Non-gun objects are matched by both type and id, so the same id under two types gives
        // two entries.
        ObjectData objectData = playerInfo.listObjectData.Find(x => x.objectType == objectType && x.id == id);
        if (objectData == null)
        {
            playerInfo.listObjectData.Add(new ObjectData { objectType = objectType, id = id, amount = amount });
        }
        else
        {
            objectData.amount += amount;
        }
    }

    public int GetIdCurrentCampaign()
    {
        return playerInfo.idCurrentCampaign;
    }

    public Dictionary<string, CampaignDateTimeData> GetDateTimeCampaign()
    {
        return playerInfo.dicCampaignDateTimeData;
    }
}
