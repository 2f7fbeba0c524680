/*
 * Forwards quest signals from any caller to whichever handlers are subscribed on the shared
 * instance. Logged actions, recalculation requests and finished quests each go to their own event.
 * Every method checks its event for null first, so a call with no subscribers does nothing.
 */
using UnityEngine;

public class QuestController : SingletonMono<QuestController>
{
    public event QuestCollectDataHandle onQuestCollectDataHandle;
    public event QuestTriggerHandle triggerQuestEvent;
    public event QuestRewardedHandle rewardQuestEvent;
    public void LogQuest(QuestActionData data)
    {
        if (onQuestCollectDataHandle != null)
        {
            onQuestCollectDataHandle(data);
        }
    }
    public void TriggerCalculateQuest(QuestTriggerType triggerType)
    {
        if(triggerQuestEvent != null)
        {
            triggerQuestEvent(triggerType);
        }
    }
    public void QuestReward(QuestData _questData)
    {
        if(rewardQuestEvent != null)
        {
            rewardQuestEvent(_questData);
        }
    }
}
