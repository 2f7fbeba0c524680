/*
 * Holds the whole saved player state in one serializable object, with a CampaignDateTimeData
 * nested per key. Every collection and playerEventData start as empty instances, so a freshly
 * constructed PlayerInfo has no null containers, while its strings start null, its counters zero
 * and its flags false.
 */
using System;
using System.Collections.Generic;

/// <summary>
/// Everything saved for the player, as one JSON file.
/// </summary>
[Serializable]
public class PlayerInfo
{
    /// <summary>
    /// 0 until the data is loaded.
    /// </summary>
    public int currentUserLevel;
    public int idCurrentCampaign;
    public List<ObjectData> listObjectData = new List<ObjectData>();
    public Dictionary<string, WeaponData> dicWeaponAvailable = new Dictionary<string, WeaponData>();
    public int idWeaponSlot1;
    public int idWeaponSlot2;
    public Dictionary<string, CampaignDateTimeData> dicCampaignDateTimeData = new Dictionary<string, CampaignDateTimeData>();
    public PlayerEventData playerEventData = new PlayerEventData();
    public string dateLastDailyLogin;
    public int dayDailyLogin;
    public string dateLastDailyShop;
    public bool isDoneTutorial;
    public int currentBigStep;
}

[Serializable]
public class CampaignDateTimeData
{
    public string timeLeftToOpenChest;
}
