/*
 * Builds a campaign mission scene by hand and drives it through kills, player death and point
 * picking. Build writes the data tables, loads config, then adds every component under an inactive
 * root and activates it only once all references are wired. Kill and WaveOne move the mission
 * forward, and the tests check enemy counts, UI texts, quest and event logs, and the totals the
 * result dialog is shown with.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

/// <summary>The campaign mission scene: GameManager starts the mission of its match, enemies die through EnemyControl.Die.</summary>
public class MissionTests
{
    /// <summary>
    /// soldierHealthFactor 0.5 on hp 99 gives the 49 health asserted below, 49.5 cut down;
    /// remainNumberEnemy 1 starts wave two when one soldier is left.
    /// </summary>
    const string Wave1 = "{\"id\":1,\"mission_detail_id\":1,\"remainNumberEnemy\":1,\"enemySoldierID\":1,\"enemySoldierLevelID\":1,\"enemySoldierAIID\":1,\"soldierHealthFactor\":0.5}";
    /// <summary>
    /// Used only when Build is asked for two waves: transport 1, one dropped soldier and boss 1.
    /// </summary>
    const string Wave2 = "{\"id\":2,\"mission_detail_id\":1,\"enemySoldierID\":2,\"enemySoldierLevelID\":1,\"enemySoldierAIID\":1,\"soldierHealthFactor\":1,"
        + "\"enemyTransportID\":1,\"enemyDropList\":\"1\",\"enemyBossID\":1,\"enemyBossLevel\":1}";

    /// <summary>
    /// xUnit makes a new instance for each test, so Build fills these fresh every time.
    /// </summary>
    MissionCampaignManager mission;
    BossLaserControl boss;
    UIIngame ui;
    PartMixerManager mixer;
    DataAPIManager data;
    EventLogManager eventLog;
    ResultDialog win, lose;

    /// <summary>A dialog of the scene that keeps the totals it is shown with.</summary>
    class ResultDialog : BaseDialog
    {
        /// <summary>
        /// Setup casts its param, so a param of any other type throws InvalidCastException.
        /// </summary>
        public MissionResultDialogParam result;
        public override void Setup(DialogParam param) { result = (MissionResultDialogParam)param; }
    }

    /// <summary>
    /// Battle 1, mission detail 1: wave one has two soldiers on path 1 (points 2, 1; point 2 has the cover
    /// option 3); wave two a truck dropping one soldier and a laser boss 2 s later. Headshots pay 100; the
    /// skin of index 1 of weapon 1 adds 10% then 5%. Points 1 [0,50), 2 and 3 [50,75); point 3 is taken.
    /// </summary>
    void Build(bool twoWaves = true)
    {
        // ConfigEnemyNormal puts two soldiers on path 1, the second with a one-second delay, and
        // ConfigDefaultNewUser gives guns 1 and 2 for the two weapon ids the kills use.
        TestScene.Fresh(new Dictionary<string, string>
        {
            ["DataTable/ConfigMissionDetail"] = "{\"records\":[" + Wave1 + (twoWaves ? "," + Wave2 : "") + "]}",
            ["DataTable/ConfigEnemyNormal"] = "{\"records\":[{\"battle_id\":1,\"wave_id\":1,\"enemy_id\":1,\"path_id\":1},{\"battle_id\":1,\"wave_id\":1,\"enemy_id\":1,\"path_id\":1,\"time_delay\":1}]}",
            ["DataTable/ConfigPath"] = "{\"records\":[{\"path_id\":1,\"battle_id\":1,\"point_id\":2},{\"path_id\":1,\"battle_id\":1,\"point_id\":1}]}",
            ["DataTable/ConfigEnemy"] = "{\"records\":[{\"id\":1,\"prefab_name\":\"Rifle\"}]}",
            ["DataTable/ConfigEnemyLevel"] = "{\"records\":[{\"enemy_id\":1,\"enemy_level_id\":1,\"hp\":99}]}",
            ["DataTable/ConfigEnemyAI"] = "{\"records\":[{\"enemy_id\":1,\"enemy_ai_id\":1}]}",
            ["DataTable/ConfigEnemyTransport"] = "{\"records\":[{\"battle_id\":1,\"enemy_transport_id\":1,\"transport_id\":2,\"path_list\":\"\"}]}",
            ["DataTable/ConfigTransport"] = "{\"records\":[{\"id\":2,\"prefab_name\":\"Truck\"}]}",
            ["DataTable/ConfigEnemyBossAround"] = "{\"records\":[{\"battle_id\":1,\"enemy_boss_around_id\":1,\"boss_around_id\":1,\"delay_time\":2,\"path_list\":\"\"}]}",
            ["DataTable/ConfigBossAround"] = "{\"records\":[{\"id\":1}]}",
            ["DataTable/ConfigBossAroundLevel"] = "{\"records\":[{\"boss_around_id\":1,\"level_id\":1}]}",
            ["DataTable/ConfigSkin"] = "{\"records\":[{\"weapon_id\":1,\"index\":1,\"skin_detail_id\":1}]}",
            ["DataTable/ConfigSkinDetail"] = "{\"records\":[{\"skin_detail_id\":1,\"value_percent\":10},{\"skin_detail_id\":1,\"value_percent\":5}]}",
            ["DataTable/ConfigDefault"] = "{\"lstTip\":\"\",\"powerFactor\":1,\"headShotReward\":100,\"timeBetweenMultipleKill\":5}",
            ["DataTable/ConfigDefaultNewUser"] = "{\"listItemDefault\":[{\"objectType\":\"gun\",\"id\":1,\"amount\":1},{\"objectType\":\"gun\",\"id\":2,\"amount\":1}]}",
            ["InGame/EnemyHighDevice/Rifle"] = "{\"components\":[\"SoldierControl\"]}",
            ["InGame/Transporter/Truck"] = "{\"components\":[\"EnemyControl\"]}",
        });
        // Config is loaded before any component is added, so they can read it once the root is
        // activated.
        TestScene.LoadConfig();

        // The root stays inactive until everything is wired, so no component runs against half-set
        // fields.
        GameObject root = new GameObject("MissionScene");
        root.SetActive(false);
        // Campaign 3 is the id every collected event later reports.
        Add<GameManager>(root).currentMatchData = new MatchData { idCampaign = 3, idBattle = 1, idMissionDetail = 1 };
        mission = Add<MissionCampaignManager>(root);
        MissionConfig config = Add<MissionConfig>(root);
        Add<SceneConfig>(root).misisonConfig = config;
        boss = config.bossLaserControl = Add<BossLaserControl>(root);
        // Points 1 to 3 sit at x 1 to 3; point 1 covers risk [0,50), points 2 and 3 cover [50,75).
        for (int i = 1; i <= 3; i++)
        {
            PointPickup point = Add<PointPickup>(root);
            point.id = i;
            point.transform.position = new Vector3(i, 0, 0);
            point.riskValueMin = i == 1 ? 0 : 50;
            point.riskValueMax = i == 1 ? 50 : 75;
            config.listPointPickUpsPath.Add(point);
        }
        // Point 3 becomes the cover option of point 2 and, holding the boss as its current enemy,
        // counts as taken.
        config.listPointPickUpsPath[1].listPointOption.Add(config.listPointPickUpsPath[2]);
        config.listPointPickUpsPath[2].currentEnemy = boss;
        ui = Add<UIIngame>(root);
        Add<PlayerControl>(root).thirdCameraControl = Add<ThirdCameraControl>(root);
        mixer = Add<PartMixerManager>(root);
        Add<SoundManager>(root);
        Add<QuestController>(root);
        data = Add<DataAPIManager>(root);
        // Player data must be loaded before the skin test edits weapon 1's data.
        data.LoadPlayerData();
        eventLog = Add<EventLogManager>(root);
        BootLoaderManager boot = Add<BootLoaderManager>(root);
        // Boot is marked done and disabled so it runs no loading of its own.
        boot.isInitDataCompleted = true;
        boot.enabled = false;
        DialogManager dialogs = Add<DialogManager>(root);
        win = Add<ResultDialog>(root);
        lose = Add<ResultDialog>(root);
        win.index = DialogIndex.WinDialog;
        lose.index = DialogIndex.LoseDialog;
        // Each dialog gets a dialog animation and is listed with the manager, which finds it by
        // index.
        foreach (ResultDialog dialog in new[] { win, lose })
        {
            Add<BaseDialogAnimation>(dialog.gameObject);
            dialogs.listDialog.Add(dialog);
        }
        // Activation comes last; both dialogs are then switched off so they start hidden.
        root.SetActive(true);
        win.gameObject.SetActive(false);
        lose.gameObject.SetActive(false);
    }

    /// <summary>
    /// The child is named after its type and keeps its local transform under the parent.
    /// </summary>
    static T Add<T>(GameObject parent) where T : Component
    {
        GameObject go = new GameObject(typeof(T).Name);
        go.transform.SetParent(parent.transform, false);
        return go.AddComponent<T>();
    }

    /// <summary>The enemy dies as the game kills it, and its body leaves the scene.</summary>
    static void Kill(EnemyControl enemy, bool headShot = false, int weapon = 1)
    {
        // Deactivating the body means later FindObjectOfType calls skip it.
        enemy.Die(headShot, false, weapon);
        enemy.gameObject.SetActive(false);
    }

    /// <summary>Runs until both soldiers of wave one are out and the wave has ended.</summary>
    void WaveOne()
    {
        // The bound of 600 fails the test if the second soldier never appears.
        Assert.True(Engine.RunUntil(() => mission.currentEnemyNumber == 2, 600));
        Engine.RunFrames(60);
    }

    static SoldierControl Soldier()
    {
        // When several soldiers are active, which one comes back is not specified.
        return Object.FindObjectOfType<SoldierControl>();
    }

    [Fact]
    public void TwoWaveMissionRunsItsWavesAndShowsWinDialogWithTotals()
    {
        Build();
        List<int> collected = new List<int>();
        // Each event is cast to the collect type, and its campaign id is recorded.
        eventLog.OnDataCollect += x => collected.Add(((TypeEventCollectData)x).idCampaign);
        WaveOne();
        Assert.Equal(2, mission.currentEnemyNumber);
        SoldierControl first = Soldier();
        // The soldier's strategy points read 3, 2, 1, and it starts at point 3's position.
        Assert.Equal(new List<int> { 3, 2, 1 }, first.dataCreateSoldier.listPointStrategy.ConvertAll(x => x.id));
        Assert.Equal(new Vector3(3, 0, 0), first.transform.position);
        Assert.Equal(49, first.dataCreateSoldier.maxHealth);

        // One left of wave one starts wave two: the truck and the first soldier it drops.
        Kill(first, true);
        // The kill starts wave two and the count becomes 3.
        Assert.Equal(3, mission.currentEnemyNumber);
        // The boss arrives on its two-second delay, and the count reaches 4.
        Assert.True(Engine.RunUntil(() => boss.dataBossLaser != null, 200));
        Assert.Equal(4, mission.currentEnemyNumber);
        // The boss's kill is not counted but keeps the window open: the other soldier 4 s on makes 2.
        Kill(boss, true, 2);
        // 240 frames pass before the second soldier dies, inside the five-second multi-kill
        // window.
        Engine.RunFrames(240);
        Kill(Soldier());
        SoldierControl dropped = Soldier();
        // 720 frames let the dropped soldier leave the truck.
        Engine.RunFrames(720);
        Assert.False(dropped.isInTruckCar);
        Assert.Equal("2 KILLS", ui.txtMultipleKill.text);
        Assert.Equal("Danger", mixer.currentSnapShot);
        Assert.False(win.gameObject.activeSelf);

        Kill(dropped);
        Kill(Object.FindObjectOfType<EnemyControl>());  // the truck
        Assert.True(Engine.RunUntil(() => win.isActive, 600));
        // Two headshots, the first soldier and the boss, pay 100 each: no skin is set on weapon 1,
        // and weapon 2 has none.
        Assert.Equal(2, win.result.totalHeadShoot);
        Assert.Equal(1, win.result.totalMultiKill);
        Assert.Equal(200, win.result.totalCashHeadShoot);
        Assert.False(lose.gameObject.activeSelf);
        // Each of the five kills reports campaign 3.
        Assert.Equal(new List<int> { 3, 3, 3, 3, 3 }, collected);
        // The third kill, the second soldier, carries the multi-kill of 2.
        Assert.Equal(new List<int> { 0, 0, 2, 0, 0 }, mission.collectDataIngame.listQuestActionKillEnemyData.ConvertAll(x => x.multipleKill));
        Assert.Equal(new List<EnemyTypeEnum> { EnemyTypeEnum.Soldier, EnemyTypeEnum.Boss, EnemyTypeEnum.Soldier, EnemyTypeEnum.Soldier, EnemyTypeEnum.Transporter },
            mission.collectDataIngame.listQuestActionKillEnemyData.ConvertAll(x => x.enemyType));
        // Each weapon appears once, though weapon 1 made four of the kills.
        Assert.Equal(new List<int> { 1, 2 }, mission.collectDataIngame.listIdWeaponUse);
    }

    [Fact]
    public void PlayerDeathShowsLoseDialogAndLaterKillsDoNotWin()
    {
        // A single wave, so the last soldier would end the mission.
        Build(false);
        WaveOne();
        Kill(Soldier(), true);
        Assert.True(ui.txtHeadShot.gameObject.activeSelf);
        float died = Time.time;
        // Player death ends the mission and hides the headshot text.
        mission.OnPlayerDie();
        Assert.True(mission.isEndMission);
        Assert.False(ui.txtHeadShot.gameObject.activeSelf);
        // A kill after death still lowers the count to 0, yet the win dialog never shows.
        Kill(Soldier());
        Assert.Equal(0, mission.currentEnemyNumber);
        Assert.True(Engine.RunUntil(() => lose.isActive, 600));
        // The lose dialog shows no sooner than three seconds after death.
        Assert.True(Time.time - died >= 3f);
        // Only the headshot made before death counts: one, paying 100.
        Assert.Equal(1, lose.result.totalHeadShoot);
        Assert.Equal(100, lose.result.totalCashHeadShoot);
        Engine.RunFrames(600);
        Assert.False(win.gameObject.activeSelf);
    }

    [Fact]
    public void HeadshotCashTakesTheSkinBonusOfTheWeaponSlot()
    {
        Build(false);
        // Skin index 1 on weapon 1 matches the ConfigSkin row for weapon 1, which points to detail
        // 1 with its 10 and 5 percent rows.
        data.GetWeaponAvailableData()[DataKeyUtilites.ToKey(1)].idSkin = 1;
        WaveOne();
        // 100 * 1.10 = 110, then * 1.05 = 115.5, rounded up.
        Kill(Soldier(), true, 1);
        Assert.Equal("HEADSHOT +116", ui.txtHeadShot.text);
        // Slot 2's skin 0 has no bonus row.
        Kill(Soldier(), true, 2);
        Assert.Equal("HEADSHOT +100", ui.txtHeadShot.text);
        Assert.True(Engine.RunUntil(() => win.isActive, 600));
        // 116 from weapon 1 plus 100 from weapon 2 makes 216.
        Assert.Equal(216, win.result.totalCashHeadShoot);
    }

    [Fact]
    public void GetRandomPointMatchesFreePointsInTheRiskRangeElseNull()
    {
        Build();
        // One frame lets the scene start before points are picked.
        Engine.RunFrames(1);
        // The value is scaled by 100; min is inclusive, max exclusive, and a taken point is left out.
        Assert.Equal(new List<int> { 2 }, mission.GetRandomPoint(0.5f).ConvertAll(x => x.id));
        Assert.Equal(new List<int> { 1 }, mission.GetRandomPoint(0.25f).ConvertAll(x => x.id));
        // 75 is past the exclusive max of points 2 and 3, so no point matches and the result is
        // null, not an empty list.
        Assert.Null(mission.GetRandomPoint(0.75f));
    }
}
