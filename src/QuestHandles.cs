/// <summary>
/// Raised by QuestController.LogQuest with each player action.
/// </summary>
public delegate void QuestCollectDataHandle(QuestActionData data);

/// <summary>
/// Raised by QuestController.TriggerCalculateQuest when quests should recompute.
/// </summary>
public delegate void QuestTriggerHandle(QuestTriggerType triggerType);

/// <summary>
/// Raised by QuestController.QuestReward when a quest's reward is taken.
/// </summary>
public delegate void QuestRewardedHandle(QuestData questData);
