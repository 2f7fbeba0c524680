/*
 * A serializable mission record whose gun and reward lists are stored as delimited strings and
 * parsed on demand into typed lists.
 */
using System;
using System.Collections.Generic;

[System.Serializable]
public class ConfigProgressEventMissionRecord
{
    public int id;
    public string mission_name;
    public string description;
    public int mission_id;
    public int battle_id;
    public int mission_detail_id;
    public float mission_dif;
    public string gun_list;
    public string reward_list;
    public string mission_image;

    /// <summary>
    /// Splits gun_list on ';' and parses each piece, so "3;7;12" gives [3, 7, 12]; an empty string
    /// or trailing ';' makes int.Parse throw.
    /// </summary>
    public List<int> GetListIdWeapon()
    {
        List<int> listID = new List<int>();
        string[] splitAll = gun_list.Split(';');
        Array.ForEach(splitAll, (idWeapon) =>
        {
            listID.Add(int.Parse(idWeapon));
        });
        return listID;
    }

    /// <summary>
    /// Each ';' entry is "amount,type,id", so "100,1,5" gives amount 100, ObjectType 1, id 5; fewer
    /// than three fields throws.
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
