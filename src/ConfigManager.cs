/*
 * Loads a long, fixed list of ScriptableObject data tables from Resources into static fields, one
 * after another in a coroutine. After a short delay it asks Firebase to check its dependencies,
 * registers one default remote value and fetches remote config. On a successful fetch it
 * overwrites selected fields of five of the loaded tables: new-user defaults, server event and the
 * three collect-event tables. Init must be called on a live instance first, since loading runs
 * through StartCoroutine and Invoke. The callback passed to Init fires only after the remote fetch
 * completes, so code that runs after it sees the tables with any remote overrides applied.
 */
using UnityEngine;
using DataTable;
using System;
using Firebase;
using Firebase.RemoteConfig;
using Newtonsoft.Json;
using System.Collections.Generic;

/// <summary>
/// Deriving from SingletonMono gives one reachable instance to start loading. The tables themselves
/// are static, so other code reads them as ConfigManager.configX without touching that instance.
/// Each field stays null until ProgressLoadConfig reaches its own step, so reading a table before
/// the Init callback has fired can hit null.
/// </summary>
public class ConfigManager : SingletonMono<ConfigManager>
{
    /// <summary>
    /// Core gameplay, economy, quest, chest and tutorial tables. The coroutine assigns them in its
    /// own order, not in the order declared here; for example, configPurchase is filled before
    /// configMission.
    /// </summary>
    public static ConfigMission configMission;
    public static ConfigMissionDetail configMissionDetail;
    public static ConfigEnemy configEnemy;
    public static ConfigUserLevel configUserLevel;
    public static ConfigWeapon configWeapon;
    public static ConfigWeaponUnlockLevel configWeaponUnlockLevel;
    public static ConfigMaterial configMaterial;
    public static ConfigReward configReward;
    public static ConfigItem configItem;
    public static ConfigItemBattle configItemBattle;
    public static ConfigMapMission configMapMission;
    public static ConfigBattle configBattle;
    public static ConfigPointFreeMode configPointFreeMode;
    public static ConfigEnemyNormal configEnemyNormal;
    public static ConfigEnemyLevel configEnemyLevel;
    public static ConfigEnemyAI configEnemyAI;
    public static ConfigPurchase configPurchase;
    public static ConfigShop configShop;
    public static ConfigPacket configPacket;
    public static ConfigMarket configMarket;
    public static ConfigSkin configSkin;
    public static ConfigSkinDetail configSkinDetail;
    public static ConfigPath configPath;
    public static ConfigEnemyTransport configEnemyTransport;
    public static ConfigTransport configTransport;
    public static ConfigTransportLevel configTransportLevel;
    public static ConfigTransportPath configTransportPath;
    public static ConfigEnemyBossAround configEnemyBossAround;
    public static ConfigBossAround configBossAround;
    public static ConfigBossAroundLevel configBossAroundLevel;
    public static ConfigBossAroundPath configBossAroundPath;
    public static ConfigDailyLogin configDailyLogin;
    public static ConfigDailyLoginBigReward configDailyLoginBigReward;
    public static ConfigMissionCoop configMissionCoop;
    public static ConfigMissionCoopLoop configMissionCoopLoop;
    public static ConfigPvP configPvP;
    public static ConfigExplosive configExplosive;
    public static ConfigTutorial configTutorial;
    public static ConfigTutorialStep configTutorialStep;
    public static ConfigOneTimeDeal configOneTimeDeal;
    public static ConfigOneTimeDealSchedule configOneTimeDealSchedule;
    public static ConfigMainQuest configMainQuest;
    public static ConfigAchievement configAchievement;
    public static ConfigQuestFreeGoldByAD configQuestFreeGoldByAD;
    public static ConfigQuestKillEnemy configQuestKillEnemy;
    public static ConfigQuestOpenChest configQuestOpenChest;
    public static ConfigQuestWinMission configQuestWinMission;
    public static ConfigDailyQuest configDailyQuest;
    public static ConfigQuestUseItem configQuestUseItem;
    public static ConfigQuestGetItem configQuestGetItem;
    public static ConfigQuestOpenShop configQuestOpenShop;
    public static ConfigQuestInviteFriend configQuestInviteFriend;
    public static ConfigQuestPlayPvPWithFriend configQuestPlayPvPWithFriend;
    public static ConfigQuestPlayCoopWithFriend configQuestPlayCoopWithFriend;
    public static ConfigQuestUnlockUserLevel configQuestUnlockUserLevel;
    public static ConfigQuestUpgradeGun configQuestUpgradeGun;
    public static ConfigQuestHeadshot configQuestHeadshot;
    public static ConfigQuestCampaign configQuestCampaign;
    public static ConfigMainQuestReward configMainQuestReward;
    public static ConfigDailyQuestReward configDailyQuestReward;
    public static ConfigWeaponOpposition configWeaponOpposition;
    public static ConfigChest configChest;
    public static ConfigChestSlot configChestSlot;
    public static ConfigChestGroupReward configChestGroupReward;
    public static ConfigRandomNormal configRandomNormal;
    public static ConfigRandomByUserLV configRandomByUserLV;
    public static ConfigRandomByUserLVColl configRandomByUserLVColl;

    //Event config
    public static ConfigProgressEvent configProgressEvent;
    /// <summary>
    /// These event tables are loaded last in the coroutine. Three of them (configCollectEvent,
    /// configCollectEventItem and configCollectIEventExchange) can later have their records
    /// replaced by remote config values.
    /// </summary>
    public static ConfigProgressEventMission configProgressEventMission;
    public static ConfigCollectEvent configCollectEvent;
    public static ConfigCollectEventItem configCollectEventItem;
    public static ConfigCollectIEventExchange configCollectIEventExchange;

    //Default remote config
    public static ConfigDefault configDefault;
    /// <summary>
    /// configDefaultNewUser and configServerEvent are the first tables loaded, and both can be
    /// partly overwritten by remote config. configServerEvent also has its event_type reset to None
    /// as soon as it loads.
    /// </summary>
    public static ConfigDefaultNewUser configDefaultNewUser;
    public static ConfigServerEvent configServerEvent;

    /// <summary>
    /// Set by Init and read only at the end of the remote fetch. It stays null until Init runs, and
    /// the null check before the call lets a null callback pass without error.
    /// </summary>
    private Action callBack;

    /// <summary>
    /// The constructor does nothing; all loading starts from Init.
    /// </summary>
    public ConfigManager()
    {

    }
    /// <summary>
    /// Init this instance.
    /// </summary>
    public void Init(Action callBack)
    {
        // The callback is stored before the coroutine starts because it is invoked only from the
        // Firebase fetch at the very end. Calling Init again replaces it and starts a second
        // coroutine that reloads every table, so the first caller's callback is never invoked.
        this.callBack = callBack;
        // StartCoroutine needs this component to be active. If the GameObject is disabled or
        // destroyed mid-load, later tables stay null and the callback never fires.
        StartCoroutine(ProgressLoadConfig());
    }

    /// <summary>
    /// Each step calls Resources.Load with a path under DataTable, casts the result with as, then
    /// waits until the field is non-null before moving on. Resources.Load is synchronous, so the
    /// wait passes on the first check when the asset exists. If the asset is missing or is of
    /// another type, the as cast yields null and the coroutine stays suspended at that step, so no
    /// later table loads and the remote fetch is never scheduled.
    /// </summary>
    private System.Collections.IEnumerator ProgressLoadConfig()
    {
        //Load server event
        configServerEvent = Resources.Load("DataTable/ConfigServerEvent", typeof(ScriptableObject)) as ConfigServerEvent;
        // Each WaitUntil rechecks its lambda every frame. Because the lambdas read the static
        // fields, anything that nulls a field during loading would also hold the coroutine here.
        yield return new WaitUntil(() => configServerEvent != null);
        // This clears the event type on the in-memory asset, so the game treats no server event as
        // active unless the remote ServerEvent data later supplies one. It runs before any remote
        // values arrive, so the remote values always win when present.
        configServerEvent.event_type = TypeEvent.None;
        //default user
        configDefaultNewUser = Resources.Load("DataTable/ConfigDefaultNewUser", typeof(ScriptableObject)) as ConfigDefaultNewUser;
        yield return new WaitUntil(() => configDefaultNewUser != null);
        //default
        configDefault = Resources.Load("DataTable/ConfigDefault", typeof(ScriptableObject)) as ConfigDefault;
        // configDefault is loaded here but is not patched by the remote step in this class.
        yield return new WaitUntil(() => configDefault != null);
        //ConfigPurchase
        configPurchase = Resources.Load("DataTable/ConfigPurchase", typeof(ScriptableObject)) as ConfigPurchase;
        // Purchase, shop and market tables come right after the default tables. Like every step,
        // each one must resolve before the next load begins.
        yield return new WaitUntil(() => configPurchase != null);
        //ConfigShop
        configShop = Resources.Load("DataTable/ConfigShop", typeof(ScriptableObject)) as ConfigShop;
        yield return new WaitUntil(() => configShop != null);
        //ConfigMarket
        configMarket = Resources.Load("DataTable/ConfigMarket", typeof(ScriptableObject)) as ConfigMarket;
        yield return new WaitUntil(() => configMarket != null);
        //ConfigEnemyLevel
        configEnemyLevel = Resources.Load("DataTable/ConfigEnemyLevel", typeof(ScriptableObject)) as ConfigEnemyLevel;
        yield return new WaitUntil(() => configEnemyLevel != null);
        //ConfigEnemyAI
        configEnemyAI = Resources.Load("DataTable/ConfigEnemyAI", typeof(ScriptableObject)) as ConfigEnemyAI;
        yield return new WaitUntil(() => configEnemyAI != null);
        //ConfigEnemyNormal
        configEnemyNormal = Resources.Load("DataTable/ConfigEnemyNormal", typeof(ScriptableObject)) as ConfigEnemyNormal;
        yield return new WaitUntil(() => configEnemyNormal != null);
        //ConfigBattle
        configBattle = Resources.Load("DataTable/ConfigBattle", typeof(ScriptableObject)) as ConfigBattle;
        yield return new WaitUntil(() => configBattle != null);
        //ConfigPointFreeMode
        configPointFreeMode = Resources.Load("DataTable/ConfigPointFreeMode", typeof(ScriptableObject)) as ConfigPointFreeMode;
        yield return new WaitUntil(() => configPointFreeMode != null);
        //ConfigMapMission
        configMapMission = Resources.Load("DataTable/ConfigMapMission", typeof(ScriptableObject)) as ConfigMapMission;
        yield return new WaitUntil(() => configMapMission != null);
        //ConfigMission
        configMission = Resources.Load("DataTable/ConfigMission", typeof(ScriptableObject)) as ConfigMission;
        // configMission is loaded after configMapMission and before configMissionDetail. Nothing
        // here links them, but the coroutine fills them strictly in this sequence.
        yield return new WaitUntil(() => configMission != null);
        //ConfigMissionDetail
        configMissionDetail = Resources.Load("DataTable/ConfigMissionDetail", typeof(ScriptableObject)) as ConfigMissionDetail;
        yield return new WaitUntil(() => configMissionDetail != null);
        //ConfigEnemy
        configEnemy = Resources.Load("DataTable/ConfigEnemy", typeof(ScriptableObject)) as ConfigEnemy;
        yield return new WaitUntil(() => configEnemy != null);
        //ConfigUserLevel
        configUserLevel = Resources.Load("DataTable/ConfigUserLevel", typeof(ScriptableObject)) as ConfigUserLevel;
        yield return new WaitUntil(() => configUserLevel != null);
        //ConfigWeapon
        configWeapon = Resources.Load("DataTable/ConfigWeapon", typeof(ScriptableObject)) as ConfigWeapon;
        yield return new WaitUntil(() => configWeapon != null);
        //ConfigWeaponUnlockLevel
        configWeaponUnlockLevel = Resources.Load("DataTable/ConfigWeaponUnlockLevel", typeof(ScriptableObject)) as ConfigWeaponUnlockLevel;
        yield return new WaitUntil(() => configWeaponUnlockLevel != null);
        //ConfigPacket
        configPacket = Resources.Load("DataTable/ConfigPacket", typeof(ScriptableObject)) as ConfigPacket;
        yield return new WaitUntil(() => configPacket != null);
        //ConfigMaterial
        configMaterial = Resources.Load("DataTable/ConfigMaterial", typeof(ScriptableObject)) as ConfigMaterial;
        yield return new WaitUntil(() => configMaterial != null);
        //ConfigReward
        configReward = Resources.Load("DataTable/ConfigReward", typeof(ScriptableObject)) as ConfigReward;
        yield return new WaitUntil(() => configReward != null);
        //ConfigItem
        configItem = Resources.Load("DataTable/ConfigItem", typeof(ScriptableObject)) as ConfigItem;
        yield return new WaitUntil(() => configItem != null);
        //ConfigItemBattle
        configItemBattle = Resources.Load("DataTable/ConfigItemBattle", typeof(ScriptableObject)) as ConfigItemBattle;
        yield return new WaitUntil(() => configItemBattle != null);
        //ConfigSkin
        configSkin = Resources.Load("DataTable/ConfigSkin", typeof(ScriptableObject)) as ConfigSkin;
        yield return new WaitUntil(() => configSkin != null);
        //ConfigSkinDetail
        configSkinDetail = Resources.Load("DataTable/ConfigSkinDetail", typeof(ScriptableObject)) as ConfigSkinDetail;
        yield return new WaitUntil(() => configSkinDetail != null);
        //ConfigPath
        configPath = Resources.Load("DataTable/ConfigPath", typeof(ScriptableObject)) as ConfigPath;
        // Path, transport and boss-around tables follow in groups of related names. Each group is
        // loaded back to back and still held one at a time by its own WaitUntil.
        yield return new WaitUntil(() => configPath != null);
        //ConfigEnemyTransport
        configEnemyTransport = Resources.Load("DataTable/ConfigEnemyTransport", typeof(ScriptableObject)) as ConfigEnemyTransport;
        yield return new WaitUntil(() => configEnemyTransport != null);
        //configTransport
        configTransport = Resources.Load("DataTable/ConfigTransport", typeof(ScriptableObject)) as ConfigTransport;
        yield return new WaitUntil(() => configTransport != null);
        //configTransportLevel
        configTransportLevel = Resources.Load("DataTable/ConfigTransportLevel", typeof(ScriptableObject)) as ConfigTransportLevel;
        yield return new WaitUntil(() => configTransportLevel != null);
        //ConfigTransportPath
        configTransportPath = Resources.Load("DataTable/ConfigTransportPath", typeof(ScriptableObject)) as ConfigTransportPath;
        yield return new WaitUntil(() => configTransportPath != null);
        //ConfigEnemyBossAround
        configEnemyBossAround = Resources.Load("DataTable/ConfigEnemyBossAround", typeof(ScriptableObject)) as ConfigEnemyBossAround;
        yield return new WaitUntil(() => configEnemyBossAround != null);
        //ConfigBossAround
        configBossAround = Resources.Load("DataTable/ConfigBossAround", typeof(ScriptableObject)) as ConfigBossAround;
        yield return new WaitUntil(() => configBossAround != null);
        //configBossAroundLevel
        configBossAroundLevel = Resources.Load("DataTable/ConfigBossAroundLevel", typeof(ScriptableObject)) as ConfigBossAroundLevel;
        yield return new WaitUntil(() => configBossAroundLevel != null);
        //ConfigBossAroundPath
        configBossAroundPath = Resources.Load("DataTable/ConfigBossAroundPath", typeof(ScriptableObject)) as ConfigBossAroundPath;
        yield return new WaitUntil(() => configBossAroundPath != null);
        //configDailyLogin
        configDailyLogin = Resources.Load("DataTable/ConfigDailyLogin", typeof(ScriptableObject)) as ConfigDailyLogin;
        yield return new WaitUntil(() => configDailyLogin != null);
        //configDailyLoginBigReward
        configDailyLoginBigReward = Resources.Load("DataTable/ConfigDailyLoginBigReward", typeof(ScriptableObject)) as ConfigDailyLoginBigReward;
        yield return new WaitUntil(() => configDailyLoginBigReward != null);
        //ConfigMissionCoop
        configMissionCoop = Resources.Load("DataTable/ConfigMissionCoop", typeof(ScriptableObject)) as ConfigMissionCoop;
        yield return new WaitUntil(() => configMissionCoop != null);
        //ConfigMissionCoopLoop
        configMissionCoopLoop = Resources.Load("DataTable/ConfigMissionCoopLoop", typeof(ScriptableObject)) as ConfigMissionCoopLoop;
        yield return new WaitUntil(() => configMissionCoopLoop != null);
        //ConfigPvP
        configPvP = Resources.Load("DataTable/ConfigPvP", typeof(ScriptableObject)) as ConfigPvP;
        yield return new WaitUntil(() => configPvP != null);
        //ConfigExplosive
        configExplosive = Resources.Load("DataTable/ConfigExplosive", typeof(ScriptableObject)) as ConfigExplosive;
        yield return new WaitUntil(() => configExplosive != null);
        //ConfigAchievement
        configAchievement = Resources.Load("DataTable/ConfigAchievement", typeof(ScriptableObject)) as ConfigAchievement;
        // The quest family (achievement, main quest, the many configQuest tables and the quest
        // reward tables) is loaded as one run before the chest and random tables.
        yield return new WaitUntil(() => configAchievement != null);
        //ConfigMainQuest
        configMainQuest = Resources.Load("DataTable/ConfigMainQuest", typeof(ScriptableObject)) as ConfigMainQuest;
        yield return new WaitUntil(() => configMainQuest != null);
        //ConfigQuestFreeGoldByAD
        configQuestFreeGoldByAD = Resources.Load("DataTable/ConfigQuestFreeGoldByAD", typeof(ScriptableObject)) as ConfigQuestFreeGoldByAD;
        yield return new WaitUntil(() => configQuestFreeGoldByAD != null);
        //configQuestKillEnemy
        configQuestKillEnemy = Resources.Load("DataTable/ConfigQuestKillEnemy", typeof(ScriptableObject)) as ConfigQuestKillEnemy;
        yield return new WaitUntil(() => configQuestKillEnemy != null);
        //ConfigQuestOpenChest
        configQuestOpenChest = Resources.Load("DataTable/ConfigQuestOpenChest", typeof(ScriptableObject)) as ConfigQuestOpenChest;
        yield return new WaitUntil(() => configQuestOpenChest != null);
        //ConfigQuestWinMission
        configQuestWinMission = Resources.Load("DataTable/ConfigQuestWinMission", typeof(ScriptableObject)) as ConfigQuestWinMission;
        yield return new WaitUntil(() => configQuestWinMission != null);
        //ConfigDailyQuest
        configDailyQuest = Resources.Load("DataTable/ConfigDailyQuest", typeof(ScriptableObject)) as ConfigDailyQuest;
        yield return new WaitUntil(() => configDailyQuest != null);
        //ConfigQuestUseItem
        configQuestUseItem = Resources.Load("DataTable/ConfigQuestUseItem", typeof(ScriptableObject)) as ConfigQuestUseItem;
        yield return new WaitUntil(() => configQuestUseItem != null);
        //ConfigQuestGetItem
        configQuestGetItem = Resources.Load("DataTable/ConfigQuestGetItem", typeof(ScriptableObject)) as ConfigQuestGetItem;
        yield return new WaitUntil(() => configQuestGetItem != null);
        //ConfigQuestOpenShop
        configQuestOpenShop = Resources.Load("DataTable/ConfigQuestOpenShop", typeof(ScriptableObject)) as ConfigQuestOpenShop;
        yield return new WaitUntil(() => configQuestOpenShop != null);
        //ConfigQuestInviteFriend
        configQuestInviteFriend = Resources.Load("DataTable/ConfigQuestInviteFriend", typeof(ScriptableObject)) as ConfigQuestInviteFriend;
        yield return new WaitUntil(() => configQuestInviteFriend != null);
        //configQuestPlayPvPWithFriend
        configQuestPlayPvPWithFriend = Resources.Load("DataTable/ConfigQuestPlayPvPWithFriend", typeof(ScriptableObject)) as ConfigQuestPlayPvPWithFriend;
        yield return new WaitUntil(() => configQuestPlayPvPWithFriend != null);
        //configQuestPlayCoopWithFriend
        configQuestPlayCoopWithFriend = Resources.Load("DataTable/ConfigQuestPlayCoopWithFriend", typeof(ScriptableObject)) as ConfigQuestPlayCoopWithFriend;
        yield return new WaitUntil(() => configQuestPlayCoopWithFriend != null);
        //configQuestUnlockUserLevel
        configQuestUnlockUserLevel = Resources.Load("DataTable/ConfigQuestUnlockUserLevel", typeof(ScriptableObject)) as ConfigQuestUnlockUserLevel;
        yield return new WaitUntil(() => configQuestUnlockUserLevel != null);
        //configQuestUpgradeGun
        configQuestUpgradeGun = Resources.Load("DataTable/ConfigQuestUpgradeGun", typeof(ScriptableObject)) as ConfigQuestUpgradeGun;
        yield return new WaitUntil(() => configQuestUpgradeGun != null);
        //configQuestHeadshot
        configQuestHeadshot = Resources.Load("DataTable/ConfigQuestHeadshot", typeof(ScriptableObject)) as ConfigQuestHeadshot;
        yield return new WaitUntil(() => configQuestHeadshot != null);
        //configQuestCampaign
        configQuestCampaign = Resources.Load("DataTable/ConfigQuestCampaign", typeof(ScriptableObject)) as ConfigQuestCampaign;
        yield return new WaitUntil(() => configQuestCampaign != null);
        //configMainQuestReward
        configMainQuestReward = Resources.Load("DataTable/ConfigMainQuestReward", typeof(ScriptableObject)) as ConfigMainQuestReward;
        yield return new WaitUntil(() => configMainQuestReward != null);
        //configDailyQuestReward
        configDailyQuestReward = Resources.Load("DataTable/ConfigDailyQuestReward", typeof(ScriptableObject)) as ConfigDailyQuestReward;
        yield return new WaitUntil(() => configDailyQuestReward != null);
        //configWeaponOpposition
        configWeaponOpposition = Resources.Load("DataTable/ConfigWeaponOpposition", typeof(ScriptableObject)) as ConfigWeaponOpposition;
        yield return new WaitUntil(() => configWeaponOpposition != null);
        //configChest
        configChest = Resources.Load("DataTable/ConfigChest", typeof(ScriptableObject)) as ConfigChest;
        // The chest tables and the random tables, including the per-user-level variants, are
        // loaded here, ahead of the tutorial and one-time-deal tables.
        yield return new WaitUntil(() => configChest != null);
        //configChestSlot
        configChestSlot = Resources.Load("DataTable/ConfigChestSlot", typeof(ScriptableObject)) as ConfigChestSlot;
        yield return new WaitUntil(() => configChestSlot != null);
        //configChestGroupReward
        configChestGroupReward = Resources.Load("DataTable/ConfigChestGroupReward", typeof(ScriptableObject)) as ConfigChestGroupReward;
        yield return new WaitUntil(() => configChestGroupReward != null);
        //configRandomNormal
        configRandomNormal = Resources.Load("DataTable/ConfigRandomNormal", typeof(ScriptableObject)) as ConfigRandomNormal;
        yield return new WaitUntil(() => configRandomNormal != null);
        //configRandomByUserLV
        configRandomByUserLV = Resources.Load("DataTable/ConfigRandomByUserLV", typeof(ScriptableObject)) as ConfigRandomByUserLV;
        yield return new WaitUntil(() => configRandomByUserLV != null);
        //configRandomByUserLVColl
        configRandomByUserLVColl = Resources.Load("DataTable/ConfigRandomByUserLVColl", typeof(ScriptableObject)) as ConfigRandomByUserLVColl;
        yield return new WaitUntil(() => configRandomByUserLVColl != null);
        //ConfigTutorial
        configTutorial = Resources.Load("DataTable/ConfigTutorial", typeof(ScriptableObject)) as ConfigTutorial;
        yield return new WaitUntil(() => configTutorial != null);
        //ConfigTutorialStep
        configTutorialStep = Resources.Load("DataTable/ConfigTutorialStep", typeof(ScriptableObject)) as ConfigTutorialStep;
        yield return new WaitUntil(() => configTutorialStep != null);

        //ConfigOneTimeDeal
        configOneTimeDeal = Resources.Load("DataTable/ConfigOneTimeDeal", typeof(ScriptableObject)) as ConfigOneTimeDeal;
        // The one-time deal and its schedule are the last non-event tables to load.
        yield return new WaitUntil(() => configOneTimeDeal != null);
        //configOneTimeDealSchedule
        configOneTimeDealSchedule = Resources.Load("DataTable/ConfigOneTimeDealSchedule", typeof(ScriptableObject)) as ConfigOneTimeDealSchedule;
        yield return new WaitUntil(() => configOneTimeDealSchedule != null);

        //EVENT

        //Config progress event
        configProgressEvent = Resources.Load("DataTable/ConfigProgressEvent", typeof(ScriptableObject)) as ConfigProgressEvent;
        // Event tables are loaded after everything else. Their local asset values are what the
        // game uses whenever the remote fetch fails or returns nothing for their keys.
        yield return new WaitUntil(() => configProgressEvent != null);
        //Config progress event mission
        configProgressEventMission = Resources.Load("DataTable/ConfigProgressEventMission", typeof(ScriptableObject)) as ConfigProgressEventMission;
        yield return new WaitUntil(() => configProgressEventMission != null);
        //Config collect event
        configCollectEvent = Resources.Load("DataTable/ConfigCollectEvent", typeof(ScriptableObject)) as ConfigCollectEvent;
        yield return new WaitUntil(() => configCollectEvent != null);
        //Config collect event item
        configCollectEventItem = Resources.Load("DataTable/ConfigCollectEventItem", typeof(ScriptableObject)) as ConfigCollectEventItem;
        yield return new WaitUntil(() => configCollectEventItem != null);
        //Config collect event exchange
        configCollectIEventExchange = Resources.Load("DataTable/ConfigCollectIEventExchange", typeof(ScriptableObject)) as ConfigCollectIEventExchange;
        // configCollectIEventExchange keeps its own spelling in the field, the asset path and the
        // remote key. Renaming any one of these breaks the match: the asset load would stall, or
        // the remote lookup would find nothing.
        yield return new WaitUntil(() => configCollectIEventExchange != null);


        // This waits one more frame after the last table resolves, before the remote step is
        // scheduled.
        yield return null;


        // Invoke looks the method up by its string name after 0.1 seconds. Renaming
        // FletchRemoteConfig without updating this string means the remote fetch, and with it the
        // Init callback, never runs.
        Invoke("FletchRemoteConfig", 0.1f);
    }

    /// <summary>
    /// This runs once, after all local tables exist, because the success branch below writes into
    /// configDefaultNewUser, configServerEvent and the collect-event tables and would hit null
    /// references if they were not loaded yet.
    /// </summary>
    private void FletchRemoteConfig()
    {
        // The dependency check is asynchronous, and the lambda runs when its task completes, not
        // inline with this call.
        Firebase.FirebaseApp.CheckAndFixDependenciesAsync().ContinueWith(task => 
        {
            // Only DependencyStatus.Available leads to the fetch. For any other status the lambda
            // does nothing further, so no remote values are applied and the stored callback is not
            // invoked.
            DependencyStatus appStatus = task.Result;
            //FireBase check
            if (appStatus == DependencyStatus.Available)
            {
                // Only one default key is registered: adsTypeConfig, holding a JsonUtility JSON
                // string of an AdsTypeConfig with UnityADS for both Android and iOS. None of the
                // table keys read below get a default here.
                Dictionary<string, object> defaults = new Dictionary<string, object>
                {
                    { "adsTypeConfig", JsonUtility.ToJson(new AdsTypeConfig{typeAdsAndroid = TypeAds.UnityADS, typeAdsiOS = TypeAds.UnityADS}) },
                };

                // The default dictionary is handed to the wrapper before FetchData is called, so
                // it is in place when the fetch runs.
                FirebaseRemoteConfigManager.instance.AddDefaultConfig(defaults);
                // FetchData reports a single bool. The table overrides below run only when it is
                // true, but the callback at the end runs for true and false alike.
                FirebaseRemoteConfigManager.instance.FetchData((result) => {
                //success

                if (result)
                {
                        //Load config Default new user
                        ConfigDefaultNewUserData configDefaultNewUserData = FirebaseRemoteConfigManager.instance.FetchConfig<ConfigDefaultNewUserData>("ConfigDefaultNewUser");
                        // A null result from FetchConfig leaves the asset exactly as loaded. When
                        // data is present, only listItemDefault and versionGame are copied; every
                        // other field keeps its local value.
                        if (configDefaultNewUserData != null)
                        {
                            configDefaultNewUser.listItemDefault = configDefaultNewUserData.listItemDefault;
                            configDefaultNewUser.versionGame = configDefaultNewUserData.versionGame;
                        }

                        //Load Server Event
                        ConfigServerEventData configServerEventData = FirebaseRemoteConfigManager.instance.FetchConfig<ConfigServerEventData>("ConfigServerEventData");
                        // The remote key for this entry is ConfigServerEventData, with a Data
                        // suffix, unlike the other keys, which match the asset names. The four
                        // copied fields replace the event_type of None set during loading, along
                        // with the id and the start and end times.
                        if (configServerEventData != null)
                        {
                            configServerEvent.event_type = configServerEventData.event_type;
                            configServerEvent.event_id = configServerEventData.event_id;
                            configServerEvent.time_start = configServerEventData.time_start;
                            configServerEvent.time_end = configServerEventData.time_end;
                        }

                        //Load config Collect Event remote
                        ConfigCollectEventData configCollectEventData = FirebaseRemoteConfigManager.instance.FetchConfig<ConfigCollectEventData>("ConfigCollectEvent");
                        // The records collection is replaced wholesale by the remote one rather
                        // than merged, so any local record missing remotely is no longer visible
                        // through configCollectEvent.
                        if (configCollectEventData != null)
                        {
                            configCollectEvent.records = configCollectEventData.records;
                        }

                        //Load config Collect Event Item remote
                        ConfigCollectEventItemData configCollectEventItemData = FirebaseRemoteConfigManager.instance.FetchConfig<ConfigCollectEventItemData>("ConfigCollectEventItem");
                        // The same wholesale replacement applies here: remote collect-event items
                        // replace the local records, and a null fetch result keeps the local ones.
                        if (configCollectEventItemData != null)
                        {
                            configCollectEventItem.records = configCollectEventItemData.records;
                        }
                        //Load config Collect Event Item Exchange remote
                        ConfigCollectIEventExchangeData configCollectIEventExchangeData = FirebaseRemoteConfigManager.instance.FetchConfig<ConfigCollectIEventExchangeData>("ConfigCollectIEventExchange");
                        // The exchange table follows the same rule. Its records come entirely from
                        // remote when FetchConfig returns data, and stay local otherwise.
                        if (configCollectIEventExchangeData != null)
                        {
                            configCollectIEventExchange.records = configCollectIEventExchangeData.records;
                        }
                }

                // This is the single point where Init's caller is notified. It is reached only
                // after dependencies were Available and FetchData has answered, whatever the fetch
                // result was.
                if (callBack != null)
                {
                        callBack();
                }
                });
            }
        });
    }
}
