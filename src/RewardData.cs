using UnityEngine;

/// <summary>
/// One reward ready to show and grant.
/// </summary>
public class RewardData
{
    public ObjectType objectType;
    public int objectID;
    public int amountReward;
    public Sprite spriteReward;
}

/// <summary>
/// One reward as a config row lists it.
/// </summary>
[System.Serializable]
public class RewardConfigData
{
    public ObjectType rewardObjectType;
    public int rewardObjectID;
    public int rewardAmount;
}
