/*
 * Runs a campaign mission as a sequence of configured waves, spawning transports, bosses and
 * soldiers from config tables and prefabs, and tracks kills, headshots and multi-kill streaks
 * until the win or lose dialog. StartMission creates the first wave. Each wave's spawn coroutine
 * waits for its bosses and then calls CheckNextWave, which is also called on enemy deaths and
 * starts the next wave once few enough enemies remain. OnEnemyDie feeds OnKillEnemy, which arms
 * the streak state that Update counts down each frame. The mission ends on the last wave with no
 * enemies left or when the player dies, and isEndMission blocks a second ending.
 */
using DG.Tweening;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class MissionCampaignManager : MissionManager
{
    /// <summary>
    /// Parameters of the most recent kill; Update reads its headshot flag when it shows the
    /// multi-kill message.
    /// </summary>
    private EnemyDieParam enemyDieParam;

    /// <summary>
    /// StartMission replaces this with the config value, so the serialized value only matters
    /// before that call.
    /// </summary>
    [SerializeField]
    private float timeBetweenMultipleKill = 5f;  // Time limit between 2 kills to trigger a multiple kill

    /// <summary>
    /// Sum of headshot rewards, skin bonuses included, reported in the win and lose dialogs.
    /// </summary>
    private int totalCashHeadShot;
    int countNumHeadshot;
    int countNumMultiKill;
    /// <summary>
    /// Soldier kills in the current streak; reset to 0 when the streak timer runs out.
    /// </summary>
    int countKill;
    bool isCounting;  // is counting for multiple kills ?
    /// <summary>
    /// Countdown before a pending multi-kill message is shown; each kill resets it to 0.2 seconds.
    /// </summary>
    float timeUpdateKill;
    /// <summary>
    /// Seconds left before the streak ends; every kill of any enemy type resets it to
    /// timeBetweenMultipleKill.
    /// </summary>
    float timerCountMultipleKills;
    bool updateKill;  // update new kill score (to display on UI)
    /// <summary>
    /// Weapon data for the two equipped slots, cached in StartMission and used to find the skin of
    /// the weapon that scored a headshot.
    /// </summary>
    WeaponData wp_1;
    WeaponData wp_2;

    public int GetNumHeadshot
    {
        get
        {
            return countNumHeadshot;
        }
    }
    public int GetNumMultiKill
    {
        get
        {
            return countNumMultiKill;
        }
    }

    /// <summary>
    /// Resets the end and spawn flags, starts in-game music and restarts the audio blending
    /// coroutine by name so only one copy runs, caches the equipped weapons, then spawns the first
    /// wave. Expects SetupMisison to have run first so the wave list and index are ready.
    /// </summary>
    public override void StartMission()
    {
        timeBetweenMultipleKill = ConfigManager.configDefault.timeBetweenMultipleKill;
        isEndMission = false;
        isEndCreateWave = true;
        isEndCreateBoss = true;
        SingletonMono<SoundManager>.instance.StartMusicInGame();
        StopCoroutine(nameof(BlendAudio));
        StartCoroutine(nameof(BlendAudio));

        wp_1 = SingletonMono<DataAPIManager>.instance.GetWeaponDataSlot1();
        wp_2 = SingletonMono<DataAPIManager>.instance.GetWeaponDataSlot2();
        CreateNextWave();
    }

    #region CREATE WAVE
    /// <summary>
    /// Moves to the next wave record. The index starts at -1 after setup, so the first call selects
    /// wave 0. Past the last record it returns and nothing more spawns. The attack permission count
    /// is taken from the wave before its spawn coroutine starts.
    /// </summary>
    protected override void CreateNextWave()
    {
        indexWaveConfig++;
        if (indexWaveConfig >= listConfigMissionDetails.Count)
        {
            return;
        }
        currentConfigMissionDetails = listConfigMissionDetails[indexWaveConfig];
        numberPermission = currentConfigMissionDetails.permissionAttack;
        StartCoroutine(CreateWaveEnemies());
    }

    /// <summary>
    /// Spawns one wave: the transport and boss start at once, and soldiers come one by one after
    /// their own delays. isEndCreateWave stays false until every soldier is spawned and the boss
    /// coroutine has finished, which keeps CheckNextWave and the win check from acting on a
    /// half-spawned wave.
    /// </summary>
    IEnumerator CreateWaveEnemies()
    {
        isEndCreateWave = false;
        indexEnemyInWave = 0;

        //Create Truck Enemy and Helicopter 
        if (currentConfigMissionDetails.enemyTransportID != 0)
        {
            CreateEnemyTransporter(currentConfigMissionDetails.enemyTransportID, currentConfigMissionDetails.enemyTransportLevel);
        }
        //Create Boss
        if (currentConfigMissionDetails.enemyBossID != 0)
        {
            isEndCreateBoss = false;
            CreateBoss(currentConfigMissionDetails.enemyBossID, currentConfigMissionDetails.enemyBossLevel);
        }
        //Create Enemy Soldier
        List<ConfigEnemyNormalRecord> listConfigEnemyNormal = ConfigManager.configEnemyNormal.GetListWaveConfig(currentConfigMissionDetails.enemySoldierID, battleID);
        for (int i = 0; i < listConfigEnemyNormal.Count; i++)
        {
            // Each time_delay is waited after the previous soldier, so delays add up: 1, 2 and 0.5
            // seconds place soldiers at about 1, 3 and 3.5 seconds.
            yield return new WaitForSeconds(listConfigEnemyNormal[i].time_delay);

            CreateSoldier(listConfigEnemyNormal[i]);
            yield return null;
            indexEnemyInWave = i;
        }

        // With an empty boss list, the boss coroutine sets the flag before its first yield, so
        // this wait is skipped.
        if (!isEndCreateBoss)
        {
            yield return new WaitUntil(() => (isEndCreateBoss));
        }
        isEndCreateWave = true;

        // Checks at once because enemies may already have died while the wave was still spawning.
        CheckNextWave();
    }

    #region Create Soldier
    /// <summary>
    /// Builds a soldier from a wave record. It resolves the record's path into scene points,
    /// expands cover options, loads the prefab and passes scaled stats to EnemyControl.Setup.
    /// </summary>
    protected void CreateSoldier(ConfigEnemyNormalRecord configEnemyNormal)
    {
        List<ConfigPathRecord> listConfigPath = ConfigManager.configPath.GetListConfigPath(configEnemyNormal.path_id, battleID);
        List<PointPickup> listPointRunAndWalk = missionConfig.GetListPointPickUps(listConfigPath);
        // Each point with cover options gets those options inserted just before it. The first
        // option takes over the point's move type, and the point itself becomes a walk. Example:
        // A(run), B(run, options o1 o2), C becomes A, o1(run), o2, B(walk), C. Inserting into the
        // path list is fine here because the loop walks the separate list returned by FindAll.
        var allPointCoverOption = listPointRunAndWalk.FindAll(point => point.listPointOption.Count > 0);
        foreach (var item in allPointCoverOption)
        {
            var saveType = item.typeMove;
            item.typeMove = TypeSoldierMove.WALK;
            item.listPointOption[0].typeMove = saveType;

            int indexInsert = listPointRunAndWalk.IndexOf(item);
            listPointRunAndWalk.InsertRange(indexInsert, item.listPointOption);

        }

        ConfigEnemyRecord configEnemy = ConfigManager.configEnemy.GetRecord(configEnemyNormal.enemy_id);

        ConfigEnemyAIRecord configEnemyAI = ConfigManager.configEnemyAI.GetConfig(configEnemyNormal.enemy_id, currentConfigMissionDetails.enemySoldierAIID);

        ConfigEnemyLevelRecord configEnemyLevel = ConfigManager.configEnemyLevel.GetConfig(configEnemyNormal.enemy_id, currentConfigMissionDetails.enemySoldierLevelID);

        // Spawns at the first path point after expansion, so if that point had cover options the
        // soldier starts at its first option.
        GameObject enemy = Instantiate(Resources.Load($"InGame/EnemyHighDevice/{configEnemy.GetPrefabNameEnemyNormal()}", typeof(GameObject)), listPointRunAndWalk[0].GetPosition(), listPointRunAndWalk[0].transform.rotation) as GameObject;

        //Add list path movement
        DataCreateSoldier dataCreateSoldier = new DataCreateSoldier();
        dataCreateSoldier.id = configEnemy.id;
        // Health rounds down and damage rounds up. Hp 100 with factor 1.25 gives 125, and damage
        // 10 with factor 1.15 gives about 11.5, raised to 12.
        dataCreateSoldier.maxHealth = Mathf.FloorToInt(configEnemyLevel.hp * currentConfigMissionDetails.soldierHealthFactor);
        dataCreateSoldier.stayTimeFactor = currentConfigMissionDetails.enemySoldierSpawnDelayTime;
        dataCreateSoldier.fuzzyPriority = PriorityAttack.Hight;


        // Fire timings come from the AI min and max: the permission time is their average and the
        // no-permission time is their sum, so 2 and 4 give 3 and 6. The grenade pair is the other
        // way round, with the average for no permission and the sum for permission.
        dataCreateSoldier.timeAttackPermissionAttack = (configEnemyAI.time_random_fire_min + configEnemyAI.time_random_fire_max) / 2f;
        dataCreateSoldier.timeNotAttackPermissionAttack = configEnemyAI.time_random_fire_min + configEnemyAI.time_random_fire_max ;
        dataCreateSoldier.timeGrenadeNotPermissionAttack = (configEnemyAI.time_random_grenade_min + configEnemyAI.time_random_grenade_max) / 2f;
        dataCreateSoldier.timeGrenadePermissionAttack = configEnemyAI.time_random_grenade_min + configEnemyAI.time_random_grenade_max;
        dataCreateSoldier.damageWeapon = Mathf.CeilToInt(configEnemyLevel.damage * currentConfigMissionDetails.damageFactor);
        dataCreateSoldier.hitRateNormal = configEnemy.damage_rate;
        dataCreateSoldier.hitRateCover = configEnemy.damage_rate_cover;
        dataCreateSoldier.hitRateMoving = configEnemy.damage_rate_move;
        dataCreateSoldier.totalMagazineBullet = configEnemy.total_Magazine_Bullet;
        dataCreateSoldier.isFireOnly = currentConfigMissionDetails.isSoldierOnlyFire;
        dataCreateSoldier.damageGrenade = configEnemyLevel.damage_grenade;
        dataCreateSoldier.radiusGrenadeExplodeEffect = configEnemy.radius_grenade;
        dataCreateSoldier.damageMelee = configEnemy.damage_melee;
        dataCreateSoldier.listPointStrategy = listPointRunAndWalk;
        dataCreateSoldier.freeFightType = configEnemyNormal.free_fight_type;
        dataCreateSoldier.time_aim_first = currentConfigMissionDetails.time_aim_first;
        dataCreateSoldier.time_aim_after = currentConfigMissionDetails.time_aim_after;

        enemy.GetComponent<EnemyControl>().Setup(dataCreateSoldier);
    }

    /// <summary>
    /// Builds a soldier from explicit ids and an already resolved point list, using the same stat
    /// formulas as the wave version. It instantiates the prefab at the prefab's own position and
    /// returns its SoldierControl. idTransport 1 marks the soldier as riding a helicopter and 2 as
    /// riding a truck; any other value sets neither flag.
    /// </summary>
    public SoldierControl CreateSoldier(int idEnemy, int enemyLevelID, int enemyAIID, FreeFightType free_fight_type, List<PointPickup> listPointPickUps, int idTransport)
    {
        ConfigEnemyRecord configEnemy = ConfigManager.configEnemy.GetRecord(idEnemy);
        ConfigEnemyAIRecord configEnemyAI = ConfigManager.configEnemyAI.GetConfig(idEnemy, enemyAIID);
        ConfigEnemyLevelRecord configEnemyLevel = ConfigManager.configEnemyLevel.GetConfig(idEnemy, enemyLevelID);

        // Create soldier
        GameObject enemy = Instantiate(Resources.Load($"InGame/EnemyHighDevice/{configEnemy.GetPrefabNameEnemyNormal()}", typeof(GameObject))) as GameObject;

        SoldierControl soldierControl = enemy.GetComponent<SoldierControl>();
        switch (idTransport)
        {
            case 1: // Helicopter
                soldierControl.isInHelicopter = true;
                break;
            case 2: // Truck
                soldierControl.isInTruckCar = true;
                break;
        }

        // Set init data to soldier
        DataCreateSoldier dataCreateSoldier = new DataCreateSoldier();
        dataCreateSoldier.id = configEnemy.id;
        dataCreateSoldier.maxHealth = Mathf.FloorToInt(configEnemyLevel.hp * currentConfigMissionDetails.soldierHealthFactor);
        dataCreateSoldier.stayTimeFactor = currentConfigMissionDetails.enemySoldierSpawnDelayTime;
        dataCreateSoldier.fuzzyPriority = PriorityAttack.Hight;


        dataCreateSoldier.timeAttackPermissionAttack = (configEnemyAI.time_random_fire_min + configEnemyAI.time_random_fire_max) / 2f;
        dataCreateSoldier.timeNotAttackPermissionAttack = configEnemyAI.time_random_fire_min + configEnemyAI.time_random_fire_max;
        dataCreateSoldier.timeGrenadeNotPermissionAttack = (configEnemyAI.time_random_grenade_min + configEnemyAI.time_random_grenade_max) / 2f;
        dataCreateSoldier.timeGrenadePermissionAttack = configEnemyAI.time_random_grenade_min + configEnemyAI.time_random_grenade_max;
        dataCreateSoldier.damageWeapon = Mathf.CeilToInt(configEnemyLevel.damage * currentConfigMissionDetails.damageFactor);
        dataCreateSoldier.hitRateNormal = configEnemy.damage_rate;
        dataCreateSoldier.hitRateCover = configEnemy.damage_rate_cover;
        dataCreateSoldier.hitRateMoving = configEnemy.damage_rate_move;
        dataCreateSoldier.totalMagazineBullet = configEnemy.total_Magazine_Bullet;
        dataCreateSoldier.isFireOnly = currentConfigMissionDetails.isSoldierOnlyFire;
        dataCreateSoldier.damageGrenade = configEnemyLevel.damage_grenade;
        dataCreateSoldier.radiusGrenadeExplodeEffect = configEnemy.radius_grenade;
        dataCreateSoldier.damageMelee = configEnemy.damage_melee;
        dataCreateSoldier.listPointStrategy = listPointPickUps;
        dataCreateSoldier.freeFightType = free_fight_type;
        dataCreateSoldier.time_aim_first = currentConfigMissionDetails.time_aim_first;
        dataCreateSoldier.time_aim_after = currentConfigMissionDetails.time_aim_after;
        enemy.GetComponent<EnemyControl>().Setup(dataCreateSoldier);

        return soldierControl;
    }

    #endregion

    #region Create Enemy Transporter
    /// <summary>
    /// Looks up the battle's transport record, loads the transport prefab by name and hands it its
    /// paths, scaled stats and the wave's drop list. The soldier level and AI ids are passed along
    /// with a reference to this manager.
    /// </summary>
    protected void CreateEnemyTransporter(int enemyTransportID, int enemyTransportLevel)
    {
        ConfigEnemyTransportRecord configTransportEnemy = ConfigManager.configEnemyTransport.GetConfig(battleID, enemyTransportID);

        ConfigTransportRecord configTransport = ConfigManager.configTransport.GetRecord(configTransportEnemy.transport_id);

        GameObject enemyTransport = Instantiate(Resources.Load($"InGame/Transporter/{configTransport.prefab_name}", typeof(GameObject))) as GameObject;

        // Create EnemyTransporter 
        DataCreateTransporter dataCreateTransport = new DataCreateTransporter();
        dataCreateTransport.battleId = battleID;
        dataCreateTransport.idTransport = configTransportEnemy.transport_id;
        dataCreateTransport.listPathId =configTransportEnemy.GetListPathId();
        dataCreateTransport.isLoopPath =configTransportEnemy.isLoopPath;
        dataCreateTransport.isRandomPath = configTransportEnemy.isRandom;
        dataCreateTransport.transportLevel = enemyTransportLevel;
        dataCreateTransport.healthFactor = currentConfigMissionDetails.transportHealthFactor;
        dataCreateTransport.damageFactor = currentConfigMissionDetails.damageFactor;
        dataCreateTransport.listSoldier = currentConfigMissionDetails.GetListEnemyDrop();
        dataCreateTransport.isDropRandom = currentConfigMissionDetails.isDropRandomly;
        dataCreateTransport.numberRemainEnemy = currentConfigMissionDetails.transportRemainEnemyDrop;
        dataCreateTransport.soldierLevelId = currentConfigMissionDetails.enemySoldierLevelID;
        dataCreateTransport.soldierAIId = currentConfigMissionDetails.enemySoldierAIID;
        dataCreateTransport.campaignManager = this;
        enemyTransport.GetComponent<EnemyControl>().Setup(dataCreateTransport);
    }

    #endregion

    #region Create Boss
    /// <summary>
    /// Gets the boss records for this battle and round and spawns them in a coroutine, so
    /// CreateWaveEnemies keeps spawning soldiers meanwhile.
    /// </summary>
    protected void CreateBoss(int idEnemyBossAround, int levelID)
    {
        List<ConfigEnemyBossAroundRecord> listConfigEnemyBoss = ConfigManager.configEnemyBossAround.GetListConfig(battleID, idEnemyBossAround);
        StopCoroutine(nameof(DelayCreateBoss));
        StartCoroutine(DelayCreateBoss(listConfigEnemyBoss, levelID));
    }

    /// <summary>
    /// Each delay_time counts from the previous boss, so delays add up. The start scene path is put
    /// first in each path list. Laser bosses reuse the scene's bossLaserControl instead of a new
    /// prefab. Setting isEndCreateBoss at the end releases the wave coroutine's wait.
    /// </summary>
    IEnumerator DelayCreateBoss(List<ConfigEnemyBossAroundRecord> listConfigEnemyBoss, int levelID)
    {
        foreach (var configEnemyBoss in listConfigEnemyBoss)
        {
            yield return new WaitForSeconds(configEnemyBoss.delay_time);

            ConfigBossAroundRecord configBossAround = ConfigManager.configBossAround.GetRecord(configEnemyBoss.boss_around_id);
            ConfigBossAroundLevelRecord configLevel = ConfigManager.configBossAroundLevel.GetConfigLevel(configBossAround.id, levelID);
            List<int> listPathID = configEnemyBoss.GetListPathID();
            //Add scene path id start to list path id
            listPathID.Insert(0, configEnemyBoss.scene_path_id_start);
            if (configBossAround.boss_type != BossType.BossLaser)
            {
                GameObject enemyBoss = Instantiate(Resources.Load($"InGame/Boss/{configBossAround.prefab_name}", typeof(GameObject)), null) as GameObject;

                EnemyControl enemyBossControl = enemyBoss.GetComponent<EnemyControl>();

                List<List<ConfigBossAroundPathRecord>> listPath = ConfigManager.configBossAroundPath.GetListScenePathID(listPathID, battleID, configBossAround.boss_type);

                //set data for enemy boss
                EnemyBossCreateData enemyBossCreateData = new EnemyBossCreateData();
                enemyBossCreateData.listConfigBossAroundPathRecord = listPath;
                enemyBossCreateData.configBoss = configBossAround;
                enemyBossCreateData.configBossLevel = configLevel;
                enemyBossCreateData.configMissionDetail = currentConfigMissionDetails;
                enemyBossCreateData.enemyHPFactor = currentConfigMissionDetails.bossHealthFactor;
                enemyBossControl.Setup(enemyBossCreateData);
            }
            else
            {
                EnemyBossLazerCreateData dataBossLaser = new EnemyBossLazerCreateData();
                dataBossLaser.configBoss = configBossAround;
                dataBossLaser.configBossLevel = configLevel;
                dataBossLaser.configMissionDetail = currentConfigMissionDetails;
                dataBossLaser.enemyHPFactor = currentConfigMissionDetails.bossHealthFactor;
                missionConfig.bossLaserControl.Setup(dataBossLaser);
            }
        }
        isEndCreateBoss = true;
    }
    #endregion

    #endregion

    /// <summary>
    /// Called when killing an enemy
    /// </summary>
    public override void OnEnemyDie(object data)
    {
        // data must be an EnemyDieParam, because the cast throws for any other type. On the last
        // wave, once spawning is done and the count drops to 0 or below, the win sequence starts.
        // On earlier waves, each death may release the next wave instead.
        currentEnemyNumber--;

        EnemyDieParam param = (EnemyDieParam)data;
        OnKillEnemy(param);
        // On kill event on Missions (Collect data event) : In the required ones
        SingletonMono<EventLogManager>.instance.CollectData(new TypeEventCollectData { typeEvent = TypeEvent.Collect, idCampaign = SingletonMono<GameManager>.instance.currentMatchData.idCampaign });



        if (indexWaveConfig >= listConfigMissionDetails.Count - 1 && isEndCreateWave)
        {
            if (currentEnemyNumber <= 0)
            {
                StartCoroutine(DelayShowWinDialog(param.enemyTran));
            }
        }
        else
        {
            CheckNextWave();
        }
    }

    /// <summary>
    /// Updates streak state, pays headshot cash and records the kill for quest data. Only soldier
    /// kills raise countKill, but every kill restarts the streak timer and schedules a UI update
    /// 0.2 seconds later.
    /// </summary>
    private void OnKillEnemy(EnemyDieParam param)
    {
        //Collect and create multiple kill UI
        if (!isCounting)
        {
            isCounting = true;
        }

        if (param.enemyType == EnemyTypeEnum.Soldier)
        {
            countKill++;
        }

        timerCountMultipleKills = timeBetweenMultipleKill;
        updateKill = true;
        timeUpdateKill = 0.2f;
        enemyDieParam = param;

        if (enemyDieParam.isHeadShot)
        {

            int coin = ConfigManager.configDefault.headShotReward;

            int idSkin = 0;
            int skin_id = 0;
            // The skin comes from slot 1 when the weapon id matches that slot and otherwise from
            // slot 2.
            if (param.idWeapon == wp_1.id)
            {
                idSkin = wp_1.idSkin;
            }
            else
            {
                idSkin = wp_2.idSkin;
            }
            List<ConfigSkinRecord> configSkinRecords = ConfigManager.configSkin.GetListSkin(param.idWeapon);
            // If several skin records share the index, the last one wins. With no match, skin_id
            // stays 0 and no bonus applies.
            foreach (var item in configSkinRecords)
            {
                if (item.index == idSkin)
                {
                    skin_id = item.skin_detail_id;
                }
            }
            if (skin_id > 0)
            {

                List<ConfigSkinDetailRecord> configSkinDetailRecords = ConfigManager.configSkinDetail.GetListSkinDetail(skin_id);

                // Each headshot_cash entry multiplies the reward and rounds up, so several entries
                // compound: 100 coins with a 50 percent entry give 150.
                foreach (var item in configSkinDetailRecords)
                {
                    if (item.property_type == SkinPropertyType.headshot_cash)
                    {
                        coin = Mathf.CeilToInt(coin * (1 + item.value_percent * 0.01f));
                    }
                }
            }
            OnHeadshot(coin);

        }
        //Set Collect Data 
        QuestActionKillEnemyData newQuestActionKillEnemyData = new QuestActionKillEnemyData
        {
            questActionType = QuestActionType.KillEnemy,
            idEnemy = param.enemyID,
            enemyType = param.enemyType,
            isHeadshot = param.isHeadShot,
            isGrenade = param.isKillByGrenade,
            multipleKill = countKill >= 2 ? countKill : 0
        };
        // multipleKill stores the streak size at this kill, or 0 for a single kill, so the third
        // soldier killed within the window is stored as 3.
        collectDataIngame.listQuestActionKillEnemyData.Add(newQuestActionKillEnemyData);

        // Each weapon id is listed once, however many kills it makes.
        if (!collectDataIngame.listIdWeaponUse.Contains(param.idWeapon))
            collectDataIngame.listIdWeaponUse.Add(param.idWeapon);
    }

    /// <summary>
    /// Runs only during a streak. A message is shown once per burst of at least two soldier kills,
    /// 0.2 seconds after the burst's last kill. Each shown message adds one to countNumMultiKill,
    /// even when the UI object is inactive. Example with a 5 second window: soldier kills at 0, 1.0
    /// and 1.1 seconds show one message with 3 at 1.3 seconds, and the streak ends at 6.1 seconds.
    /// </summary>
    private void Update()
    {
        if (!isCounting)
            return;

        timerCountMultipleKills -= Time.deltaTime;

        // display multiple kill to UI after 0.2 seconds : to avoid displaying hundreds of "multiple kill" messages each second if there are many enemies near the character
        timeUpdateKill -= Time.deltaTime;
        if (timeUpdateKill <= 0 && updateKill && countKill >= 2)
        {
            if (SingletonMono<UIIngame>.instance.gameObject.activeSelf)
                SingletonMono<UIIngame>.instance.OnMultipleKill(countKill, enemyDieParam.isHeadShot);
            updateKill = false;
            countNumMultiKill++;

        }

        // Ending the streak clears only the soldier count, and the next kill starts a new streak.
        if (timerCountMultipleKills <= 0 && isCounting)
        {
            isCounting = false;
            countKill = 0;

        }

    }

    /// <summary>
    /// Shows the reward on the in-game UI and adds it to the totals reported in the result dialogs.
    /// </summary>
    void OnHeadshot(int numberCash)
    {
        SingletonMono<UIIngame>.instance.OnHeadShot(numberCash);
        totalCashHeadShot += numberCash;
        countNumHeadshot++;
    }

    #region CALL WHEN WIN OR LOSE
    /// <summary>
    /// Plays the win sequence once: it ends the mission, hides the in-game UI and slows time to
    /// half. WaitForSeconds uses scaled time, so the 0.25 second wait lasts about 0.5 real seconds.
    /// The camera's last-hit action gets the killed enemy's transform, and its callback restores
    /// normal speed and lets the coroutine go on. Two seconds later the win dialog shows the
    /// headshot, multi-kill and headshot cash totals.
    /// </summary>
    IEnumerator DelayShowWinDialog(Transform transformEnemy)
    {
        if (!MissionManager.instance.isEndMission)
        {

            OnEndMission();
            SingletonMono<UIIngame>.instance.SetActionFalseAllUIInGame();


            Time.timeScale = 0.5f;

            yield return new WaitForSeconds(0.25f);
            SingletonMono<SoundManager>.instance.ChangeVolumeIngameDown();

            //quay camera
            bool isNextStep = false;
            SingletonMono<PlayerControl>.instance.thirdCameraControl.LastHitAction(transformEnemy, () =>
            {
                isNextStep = true;
                Time.timeScale = 1;
            });
            yield return new WaitUntil(() => isNextStep == true);

            yield return new WaitForSeconds(2f);
            MissionResultDialogParam param_ = new MissionResultDialogParam();
            param_.totalHeadShoot = GetNumHeadshot;
            param_.totalMultiKill = GetNumMultiKill;
            param_.totalCashHeadShoot = totalCashHeadShot;
            SingletonMono<DialogManager>.instance.ShowDialog(DialogIndex.WinDialog, param_);
        }
    }
    #endregion

    /// <summary>
    /// Starts the next wave only when one exists, the current wave has finished spawning, and the
    /// alive count is at or below the wave's remainNumberEnemy. Example with remainNumberEnemy 3:
    /// at 4 alive nothing happens, and the death that leaves 3 starts the next wave.
    /// </summary>
    void CheckNextWave()
    {
        if (indexWaveConfig < listConfigMissionDetails.Count - 1 && isEndCreateWave)
        {
            if (currentEnemyNumber <= currentConfigMissionDetails.remainNumberEnemy && isEndCreateWave)
            {
                CreateNextWave();
            }
        }
    }

    /// <summary>
    /// Ends the mission, hides the in-game UI and shows the lose dialog after a delay. Once
    /// isEndMission is set, later calls do nothing.
    /// </summary>
    public override void OnPlayerDie()
    {
        if (!MissionManager.instance.isEndMission)
        {
            // On End Mission event on Missions (Collect data event) Lose
            OnEndMission();
            SingletonMono<UIIngame>.instance.SetActionFalseAllUIInGame();
            StartCoroutine(DelayShowLoseDialog());
        }
    }

    IEnumerator DelayShowLoseDialog()
    {
        // A scaled-time wait, so it lasts longer in real time if Time.timeScale is below 1.
        yield return new WaitForSeconds(3f);

        MissionResultDialogParam param_ = new MissionResultDialogParam();
        param_.totalHeadShoot = GetNumHeadshot;
        param_.totalMultiKill = GetNumMultiKill;
        param_.totalCashHeadShoot = totalCashHeadShot;
        SingletonMono<DialogManager>.instance.ShowDialog(DialogIndex.LoseDialog, param_);
    }

}

/// <summary>
/// Kill details passed as the object argument of OnEnemyDie. enemyTran is the transform the win
/// camera turns to, and idWeapon selects the skin used for the headshot bonus.
/// </summary>
public class EnemyDieParam
{
    public EnemyTypeEnum enemyType;
    public int enemyID;
    public bool isHeadShot;
    public bool isKillByGrenade;
    public Transform enemyTran;
    public int idWeapon;
}
