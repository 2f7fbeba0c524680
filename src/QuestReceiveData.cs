/*
 * Serializable records of a player's saved quest state. PlayerQuestObjectData groups the main
 * quest, daily quest and achievement parts. The other classes hold progress for a single entry,
 * keyed by an id. Daily quests also keep a state, and achievements keep a group and a difficulty
 * index.
 */
using System;
using System.Collections.Generic;
[Serializable]
public class PlayerQuestObjectData
{
    public PlayerMainQuestData playerMainQuestData;
    public PlayerDailyQuestData playerDailyQuestData;
    public PlayerAchievementData playerAchievementData;
}
[Serializable]
public class MainQuestData
{
    public int id;
    public int progress;
    public int slotId;
    public bool isLoop;
}
[Serializable]
public class PlayerDailyQuestData
{
    public int currentDailyQuestRewardID;
    public int currentNumberDailyQuestDone;
    /// <summary>
    /// Stored as a plain string rather than a date type. The code here leaves its format open.
    /// </summary>
    public string currentDateCreateQuest;
    public bool isClaimSumQuest;
    /// <summary>
    /// Starts as an empty list, so a newly constructed record can take entries without a null
    /// check.
    /// </summary>
    public List<DailyQuestData> listDailyQuestData = new List<DailyQuestData>();
}
[Serializable]
public class DailyQuestData
{
    public int id;
    public int progress;
    public QuestState questState;
}
[Serializable]
public class AchievementData
{
    public int id;
    public int progress;
    public int achievementGroupDetailID;
    public int currentIndexDifficult;
}
