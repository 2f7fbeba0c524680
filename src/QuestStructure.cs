/*
 * Defines the data that moves through quest handling. QuestData mixes fields used for processing
 * with fields shown in the UI. QuestActionData and its subclasses describe one player action, and
 * QuestController.LogQuest passes them to collect handlers. Handlers can tell the kind of action
 * from questActionType or from the runtime subclass.
 */
using System;
using System.Collections.Generic;


[Serializable]
public class QuestData
{
    //field for operator
    public int questDetailID;
    public int progress;
    public List<RewardConfigData> listQuestReward;
    public int questDifficultLevel;
    public QuestType questType;
    public QuestState questState;
    //for UI
    public RewardConfigData finishPriceData;
    public string questName;
    public string questDescription;
    public int questCondition;
    public int slotID;
    public bool isDoneAchievement;
}
/// <summary>
/// This is the base that LogQuest accepts. Subclasses add the details that each action type needs.
/// </summary>
public class QuestActionData
{
    public QuestActionType questActionType;
}

public class QuestActionUseItemData : QuestActionData
{
    public int idItem;
}
/// <summary>
/// A single record carries several kill details together, such as headshot, grenade and a
/// multiple-kill count.
/// </summary>
public class QuestActionKillEnemyData : QuestActionData
{
    public int idEnemy;
    public EnemyTypeEnum enemyType;
    public bool isHeadshot;
    public bool isGrenade;
    public int multipleKill;
}
public class QuestActionOpenChestData : QuestActionData
{
    public ChestType chestType;
}
public class QuestActionWinMissionData : QuestActionData
{
    public int idMission;
    public int percentRemainHealth;
    public bool isGrenade;
    public int idWeapon;
}

/// <summary>
/// Holds only what is needed to show a quest's progress against its condition.
/// </summary>
[Serializable]
public class QuestProcessData
{
    public string questName;
    public string questDescription;
    //progress
    public int process;
    public int questCondition;
}
