/*
 * A serializable user level record holding its level number, exp_collect and a reward string that
 * is parsed into typed rewards on demand.
 */
using System.Collections.Generic;

[System.Serializable]
public class ConfigUserLevelRecord
{
    public int id;
    public string level_name;
    public string description;
    public int level;
    public int exp_collect;
    public string reward_list;

    /// <summary>
    /// Splits on ';', then on ','; "50,2,0;10,1,3" gives two rewards (amounts 50 and 10), and any
    /// entry with fewer than three numbers throws.
    /// </summary>
    public List<RewardConfigData> GetListRewardData()
    {
        List<RewardConfigData> listReward = new List<RewardConfigData>();
        string[] splitAll = reward_list.Split(';');
        foreach (string reward in splitAll)
        {
            string[] splits = reward.Split(',');
            listReward.Add(new RewardConfigData()
            {
                rewardAmount = int.Parse(splits[0]),
                rewardObjectType = (ObjectType)int.Parse(splits[1]),
                rewardObjectID = int.Parse(splits[2])
            });
        }
        return listReward;
    }
}
