using UnityEngine;

/// <summary>
/// Game-wide tuning values.
/// </summary>
public class ConfigDefault : ScriptableObject
{
    public int headShotReward;
    /// <summary>
    /// Localization terms of the loading tips, separated by ';'.
    /// </summary>
    public string lstTip;
    public float powerFactor;
    public int powerFoot;
    public float timeBetweenMultipleKill;
}
