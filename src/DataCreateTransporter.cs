using System.Collections.Generic;

/// <summary>
/// What MissionCampaignManager hands a truck or helicopter: its paths, its level and the soldiers it drops.
/// </summary>
public class DataCreateTransporter
{
    public int battleId;
    public int idTransport;
    public List<int> listPathId;
    public bool isLoopPath;
    public bool isRandomPath;
    public int transportLevel;
    public float healthFactor;
    public float damageFactor;
    public List<int> listSoldier;  // enemy ids of the soldiers to drop
    public bool isDropRandom;
    public int numberRemainEnemy;
    public int soldierLevelId;
    public int soldierAIId;
    public MissionCampaignManager campaignManager;
}
