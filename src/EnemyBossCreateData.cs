using System.Collections.Generic;

/// <summary>
/// What MissionCampaignManager hands a boss it creates.
/// </summary>
public class EnemyBossCreateData
{
    public List<List<ConfigBossAroundPathRecord>> listConfigBossAroundPathRecord;
    public ConfigBossAroundRecord configBoss;
    public ConfigBossAroundLevelRecord configBossLevel;
    public ConfigMissionDetailRecord configMissionDetail;
    public float enemyHPFactor;
}

/// <summary>
/// What MissionCampaignManager hands the scene's laser boss.
/// </summary>
public class EnemyBossLazerCreateData
{
    public ConfigBossAroundRecord configBoss;
    public ConfigBossAroundLevelRecord configBossLevel;
    public ConfigMissionDetailRecord configMissionDetail;
    public float enemyHPFactor;
}
