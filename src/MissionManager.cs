/*
 * Holds the state and helpers shared by mission modes: the per-mission collected data, the end
 * flag and event, the alive enemy count, and the wave list and index set up before StartMission.
 * StartMission, CreateNextWave, OnEnemyDie and OnPlayerDie are empty here and are overridden by
 * subclasses. Path, point and cover lookups read the scene's MissionConfig, which SetupMisison
 * takes from SceneConfig.instance.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Per-mission statistics: weapons used, item uses, rewards and one record per kill.
/// </summary>
public class CollectDataIngame
{
    public List<int> listIdWeaponUse = new List<int>();
    public int countUseItemGrenade;
    public int countUseItemHealthKit;
    public List<RewardData> listRewardData;
    public List<QuestActionKillEnemyData> listQuestActionKillEnemyData;
}

public class MissionManager : MonoBehaviour
{
    /// <summary>
    /// Set in Awake, so it refers to the most recently awakened manager.
    /// </summary>
    public static MissionManager instance;
    /// <summary>
    /// The initializer creates every list empty, so none is null from construction.
    /// </summary>
    public CollectDataIngame collectDataIngame = new CollectDataIngame
    {

        countUseItemGrenade = 0,
        countUseItemHealthKit = 0,
        listRewardData = new List<RewardData>() { },
        listQuestActionKillEnemyData = new List<QuestActionKillEnemyData>() { },
        listIdWeaponUse = new List<int>() { }
    };
    public event Action endMissionEvent; // event trigger when end mission
    public bool isEndMission;
    public int currentEnemyNumber;  // Number of current enemy : 0 can go to checkpoint point

    [SerializeField]
    protected int numberPermission = 2;
    [SerializeField]
    protected List<string> uuidEnemysPermissionAttack = new List<string>();

    protected int indexWaveConfig;
    protected int indexEnemyInWave; // 0->X with X is random length. 
                                    // if indexEnemyInWave = X -> kill all enemy in wave 
                                    // -> go to next wave if exist --> ++indexWaveConfig. else finish mission
    protected bool isEndCreateWave = true;
    protected bool isEndCreateBoss = true;
    protected MissionConfig missionConfig;
    protected int battleID;
    protected List<ConfigMissionDetailRecord> listConfigMissionDetails;
    protected ConfigMissionDetailRecord currentConfigMissionDetails;



    private void Awake()
    {
        instance = this;
    }
    /// <summary>
    /// Must run before StartMission. It stores the battle, loads the wave records, takes the
    /// scene's MissionConfig and sets the wave index to -1 so the first CreateNextWave picks wave
    /// 0.
    /// </summary>
    public void SetupMisison(int _battleID, int _missionDetailID)
    {
        battleID = _battleID;
        listConfigMissionDetails = ConfigManager.configMissionDetail.GetListConfig(_missionDetailID);
        missionConfig = SceneConfig.instance.misisonConfig;
        indexWaveConfig = -1;
    }


    /// <summary>
    /// Sets only the battle and the wave index; the wave list and MissionConfig are left unset.
    /// </summary>
    public void SetupMisisonZombie(int _battleID, int _missionDetailID)
    {
        battleID = _battleID;
        indexWaveConfig = -1;
    }


    public virtual void StartMission()
    {

    }

    protected virtual void CreateNextWave()
    {
    }

    #region Get Path ,Location, 
    public virtual void OnEnemyDie(object data)
    {
    }

    public virtual void OnPlayerDie()
    {
    }

    /// <summary>
    /// Sets the end flag before notifying subscribers, and callers check isEndMission so the
    /// mission ends only once.
    /// </summary>
    public void OnEndMission()
    {
        isEndMission = true;
        if (endMissionEvent != null)
        {
            endMissionEvent.Invoke();
        }
    }


    public List<PointPickup> GetListPointPickUp(int pathID)
    {
        List<ConfigPathRecord> listConfigPath = ConfigManager.configPath.GetListConfigPath(pathID, battleID);

        return missionConfig.GetListPointPickUps(listConfigPath);
    }

    public List<PointPickup> GetListPointPickUp(List<ConfigPathRecord> listConfigPath)
    {
        return missionConfig.GetListPointPickUps(listConfigPath);
    }
    /// <summary>
    /// value is scaled by 100 and compared against each free point's range, with the lower bound
    /// inclusive and the upper bound exclusive. So 0.35 becomes 35, which matches a range of 30 to
    /// 40 but not one of 20 to 35. Returns null rather than an empty list when nothing matches.
    /// </summary>
    public List<PointPickup> GetRandomPoint(float value)
    {
        value *= 100;
        List<PointPickup> listPointPickUp = new List<PointPickup>();
        missionConfig.listPointPickUpsPath.ForEach(pointPickup =>
        {
            if (pointPickup.currentEnemy == null && pointPickup.riskValueMin <= value && pointPickup.riskValueMax > value)
            {
                listPointPickUp.Add(pointPickup);
            }
        });
        if (listPointPickUp.Count <= 0)
        {
            return null;
        }
        return listPointPickUp;
    }

    public List<Cover> GetListEnemyCover()
    {
        return missionConfig.GetListCover();
    }

    public PathMovement GetPathTransporter(int pathID)
    {
        return missionConfig.GetPathTransporter(pathID);
    }

    public PathMovement GetPathBoss(int pathID)
    {
        return missionConfig.GetListPathBoss(pathID);
    }

    public PointPickup GetPointPickup(int pointId)
    {
        return missionConfig.GetPointPickUpPath(pointId);
    }

    public List<Transform> GetListPosBossLaserThrowBarrel()
    {
        return missionConfig.listPosThrowBarrel;
    }
    #endregion

    /// <summary>
    /// Waits until at least one enemy is alive, then steps the mixer through four snapshots at 3,
    /// 6.5, 9.5 and 11.5 seconds after that.
    /// </summary>
    protected IEnumerator BlendAudio()
    {
        yield return new WaitUntil(() => currentEnemyNumber >= 1);
        yield return new WaitForSeconds(3f);
        SingletonMono<PartMixerManager>.instance.SetSnapShot("Ambient");

        yield return new WaitForSeconds(3.5f);
        SingletonMono<PartMixerManager>.instance.SetSnapShot("Tension");

        yield return new WaitForSeconds(3f);
        SingletonMono<PartMixerManager>.instance.SetSnapShot("Action");

        yield return new WaitForSeconds(2f);
        SingletonMono<PartMixerManager>.instance.SetSnapShot("Danger");
    }
}
