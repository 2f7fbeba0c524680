/*
 * Covers the menu scene: booting from data tables, remote config and a saved player, home's badges
 * and event countdown, view switching with its back list, the step order of views and dialogs, the
 * loading view, and the exit code of Program.Main. Scene resets the test root, writes an event
 * image and an optional save under it, then builds the scene; Boot adds waiting until init data is
 * done and home is up. Field reads public or private fields by reflection, Dialog finds a dialog
 * by index, and ShowHomeAgain leaves home and returns so it shows again against changed data.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MenuTests
{
    /// <summary>
    /// Same 24-hour, second-precision format for every time string the tests write, so times in the
    /// config and the save compare alike.
    /// </summary>
    static string Stamp(DateTime t) { return t.ToString("yyyy-MM-dd HH:mm:ss"); }

    /// <summary>Remote config with a collect event of one token whose trade needs 5.</summary>
    static string Event(string type, DateTime start)
    {
        // The end is always nine days from now, so the event stays live once its start passes; the
        // type string chooses the event kind. Token item 1 drops in campaign 1 and trades through
        // exchange 1.
        return "{\"ConfigServerEventData\":{\"event_type\":\"" + type + "\",\"event_id\":1,\"time_start\":\"" + Stamp(start) + "\",\"time_end\":\"" + Stamp(DateTime.Now.AddDays(9)) + "\"},"
            + "\"ConfigCollectEvent\":{\"records\":[{\"id\":1,\"event_id\":1,\"collect_item_id\":1,\"event_name\":\"Harvest\",\"event_image\":\"evt\"}]},"
            + "\"ConfigCollectEventItem\":{\"records\":[{\"id\":1,\"collect_item_id\":1,\"exchange_id\":1,\"event_item_image\":\"token\",\"drop_campaign_list\":\"1\"}]},"
            + "\"ConfigCollectIEventExchange\":{\"records\":[{\"id\":1,\"exchange_id\":1,\"require_num_item\":5,\"reward_list\":\"10,2,1\"}]}}";
    }

    /// <summary>
    /// RunUntil needs both the finished init data and an active home within 3600; the 30 extra
    /// frames run before any test looks at the scene.
    /// </summary>
    static MenuScene Boot(Dictionary<string, string> files = null, string remote = null, string player = null, params string[] sprites)
    {
        MenuScene scene = Scene(files, remote, player, sprites);
        Assert.True(Engine.RunUntil(() => scene.bootLoader.isInitDataCompleted && scene.home.gameObject.activeSelf, 3600));
        Engine.RunFrames(30);
        return scene;
    }

    /// <summary>
    /// The save is written only for a given player string; without one the boot starts a new
    /// player, as the level 1 check in the first test shows. The file named Image_Event.png is what
    /// home later loads into the event sprite dictionary under the key Image_Event.
    /// </summary>
    static MenuScene Scene(Dictionary<string, string> files, string remote, string player, params string[] sprites)
    {
        string root = TestScene.Fresh(files, remote);
        Directory.CreateDirectory(Path.Combine(root, "storage", "EventCollect"));
        File.WriteAllBytes(Path.Combine(root, "storage", "EventCollect", "Image_Event.png"), new byte[] { 0x89, 0x50, 0x4E, 0x47 });
        if (player != null)
        {
            Directory.CreateDirectory(Path.Combine(root, "save"));
            File.WriteAllText(Path.Combine(root, "save", "PlayerInfo.json"), player);
        }
        return new MenuScene(sprites);
    }

    /// <summary>
    /// A missing name makes GetField return null and GetValue throw NullReferenceException; a field
    /// of another type makes the cast throw InvalidCastException.
    /// </summary>
    static T Field<T>(object o, string name)
    {
        return (T)o.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).GetValue(o);
    }

    /// <summary>
    /// List.Find returns null when no dialog has the index.
    /// </summary>
    static BaseDialog Dialog(MenuScene scene, DialogIndex index) { return scene.dialogManager.listDialog.Find(x => x.index == index); }

    static bool Shown(object o, string name) { return Field<GameObject>(o, name).activeSelf; }

    /// <summary>
    /// Going to the shop and back, 30 frames each, makes home show again so its badges and texts
    /// are set from the data changed in between.
    /// </summary>
    static void ShowHomeAgain(MenuScene scene)
    {
        scene.viewManager.SwitchView(ViewIndex.ShopView);
        Engine.RunFrames(30);
        scene.viewManager.SwitchView(ViewIndex.HomeView);
        Engine.RunFrames(30);
    }

    [Fact]
    public void Boot_LoadsConfigAndPlayerThenShowsHome()
    {
        // The default new-user list hands out weapon 4, which lands in slot 1, and the single
        // daily login record gives the first day's reward.
        MenuScene scene = Boot(new Dictionary<string, string>
        {
            { "DataTable/ConfigDefaultNewUser", "{\"listItemDefault\":[{\"objectType\":0,\"id\":4,\"amount\":1}]}" },
            { "DataTable/ConfigDailyLogin", "{\"records\":[{\"id\":1}]}" }
        });
        Assert.NotNull(ConfigManager.configWeapon);
        PlayerInfo player = scene.dataAPI.GetPlayerInfo();
        Assert.Equal(1, player.currentUserLevel);
        Assert.Equal(4, scene.dataAPI.GetWeaponDataSlot1().id);
        Assert.Same(scene.home, scene.viewManager.currentView);
        // After boot the back list holds home alone.
        Assert.Equal(new[] { ViewIndex.HomeView }, scene.systemUI.topBarControl.listViewToBack);
        // A new player has no isDoneTutorial, so the tutorial is up.
        Assert.True(scene.tutorial.goTutorial.activeSelf);
        // A new day's first home screen shows the daily login reward, once.
        BaseDialog daily = Dialog(scene, DialogIndex.DailyLoginDialog);
        Assert.True(daily.isActive);
        // Hiding every dialog and showing home again must not bring the daily dialog back, and the
        // player's day counter stands at 1.
        scene.dialogManager.HideAllDialog();
        ShowHomeAgain(scene);
        Assert.False(daily.gameObject.activeSelf);
        Assert.Equal(1, player.dayDailyLogin);

        // A saved player is read back instead of starting anew.
        scene = Boot(player: "{\"currentUserLevel\":7,\"idCurrentCampaign\":3}");
        Assert.Equal(7, scene.dataAPI.GetPlayerInfo().currentUserLevel);
        Assert.Equal(3, scene.dataAPI.GetIdCurrentCampaign());
    }

    [Fact]
    public void Home_ShowsCampaignAlertEventImageCountdownAndNotifyBadge()
    {
        // The player's timeStartEvent equals the event's start, and its five tokens of token 1
        // equal the five the trade needs, so the event badge is on. Campaign 2 of the three map
        // missions is current.
        DateTime start = DateTime.Now.AddHours(-1);
        string player = "{\"currentUserLevel\":1,\"idCurrentCampaign\":2,\"playerEventData\":{\"timeStartEvent\":\"" + Stamp(start)
            + "\",\"dicCollectEventData\":{\"1\":{\"idToken\":1,\"amountToken\":5}}}}";
        MenuScene scene = Boot(new Dictionary<string, string> { { "DataTable/ConfigMapMission", "{\"records\":[{\"id\":1},{\"id\":2},{\"id\":3}]}" } },
            Event("Collect", start), player);
        HomeView home = scene.home;
        // With no campaign timer stored yet, the campaign badge is on.
        Assert.True(Shown(home, "goNotifyCampaign"));
        Assert.False(Shown(home, "goCommingSoonEvent"));
        Assert.True(Shown(home, "goNotifyEvent"));

        // Image from storage; free reward ahead, trade claimed, event not started.
        Assert.True(Engine.RunUntil(() => scene.eventUI.dicSpriteEvent.ContainsKey("Image_Event")));
        // A free chest one hour away turns the campaign badge off, marking exchange 1 done turns
        // the event badge off, and a start 50 hours ahead brings back the coming-soon panel.
        scene.dataAPI.GetDateTimeCampaign()[DataKeyUtilites.ToKey((int)CampaignRewardType.Free)] = new CampaignDateTimeData { timeLeftToOpenChest = Stamp(DateTime.Now.AddHours(1)) };
        scene.dataAPI.GetCollectEventData()["1"].listIdExchangeDone.Add(1);
        ConfigManager.configServerEvent.time_start = Stamp(DateTime.Now.AddHours(50));
        ShowHomeAgain(scene);
        Assert.Same(scene.eventUI.dicSpriteEvent["Image_Event"], Field<Image>(home, "imgEvent").sprite);
        Assert.False(Shown(home, "goNotifyCampaign"));
        Assert.False(Shown(home, "goNotifyEvent"));
        Assert.True(Shown(home, "goCommingSoonEvent"));
        // 50 hours is 2 days and 2 hours, and the text shows only the 2 whole days.
        Assert.Equal("Starts in: \n2days", Field<Text>(home, "txtTimeStartEvent").text);

        // Under a day: h:m:s, and "coming soon" goes once the start passes.
        ConfigManager.configServerEvent.time_start = Stamp(DateTime.Now.AddSeconds(2));
        // Under a day the countdown reads as hours, minutes and seconds; the panel then goes by
        // itself within the bound, without home being shown again.
        ShowHomeAgain(scene);
        Assert.StartsWith("Starts in: \n00:00:0", Field<Text>(home, "txtTimeStartEvent").text);
        Assert.True(Engine.RunUntil(() => !Shown(home, "goCommingSoonEvent"), 5000));
    }

    [Fact]
    public void Home_ButtonsSwitchViewsAndBackReturnsToTheViewBefore()
    {
        // The saved player finished the tutorial, so the tutorial stays hidden; the sprite names
        // cover the item, the progress event, its mission and the collect event.
        MenuScene scene = Boot(new Dictionary<string, string>
        {
            { "DataTable/ConfigItem", "{\"records\":[{\"id\":1,\"image_name\":\"coin\"}]}" },
            { "DataTable/ConfigProgressEvent", "{\"records\":[{\"id\":1,\"event_id\":1,\"mission_id\":1,\"event_image\":\"prog\"}]}" },
            { "DataTable/ConfigProgressEventMission", "{\"records\":[{\"id\":1,\"mission_id\":1,\"mission_image\":\"mis\",\"reward_list\":\"10,2,1\"}]}" }
        }, Event("Collect", DateTime.Now.AddHours(-1)), "{\"currentUserLevel\":1,\"isDoneTutorial\":true,\"currentBigStep\":3}", "coin", "prog", "mis", "evt", "token");
        HomeView home = scene.home;
        Assert.False(scene.tutorial.goTutorial.activeSelf);
        List<ViewIndex> back = scene.systemUI.topBarControl.listViewToBack;
        // Each entry pairs a click with the view index and component type it must bring up; the
        // shop opens as an EmptyView, and an event type of None leaves home current.
        var buttons = new List<(Action, ViewIndex, Type)>
        {
            (() => home.ShowShop(1), ViewIndex.ShopView, typeof(EmptyView)),
            (home.OnEventView, ViewIndex.CollectEventView, typeof(CollectEventView)),
            (() => { ConfigManager.configServerEvent.event_type = TypeEvent.Progress; home.OnEventView(); }, ViewIndex.ProgressEventView, typeof(ProgressEventView)),
            (() => { ConfigManager.configServerEvent.event_type = TypeEvent.None; home.OnEventView(); }, ViewIndex.HomeView, typeof(HomeView))
        };
        foreach (var (click, index, type) in buttons)
        {
            // Each round starts again from home, so every click is measured from the same view.
            scene.viewManager.SwitchView(ViewIndex.HomeView);
            Engine.RunFrames(30);
            click();
            Engine.RunFrames(30);
            BaseView view = scene.viewManager.currentView;
            Assert.Equal(index, view.viewIndex);
            Assert.IsType(type, view);
            Assert.True(view.gameObject.activeSelf);
            // Home stays active only when home is the target, and the target is always last in the
            // back list.
            Assert.Equal(index == ViewIndex.HomeView, home.gameObject.activeSelf);
            Assert.Equal(index, back[back.Count - 1]);
        }
        // After all rounds exactly one view is active.
        Assert.Single(scene.viewManager.listView, x => x.gameObject.activeSelf);

        // Home, Weapon, Home, the event: back shows Home, the view before.
        ConfigManager.configServerEvent.event_type = TypeEvent.Collect;
        // The loop left the type at None, so it is set back to Collect before OnEventView opens
        // the collect view.
        home.OnWeaponView();
        Engine.RunFrames(30);
        scene.viewManager.SwitchView(ViewIndex.HomeView);
        Engine.RunFrames(30);
        home.OnEventView();
        Engine.RunFrames(30);
        // Back from the event view returns to home, the view just before, not to the weapon view
        // further back.
        scene.viewManager.currentView.OnBackAndroid();
        Engine.RunFrames(30);
        Assert.Same(home, scene.viewManager.currentView);
        Assert.Equal(ViewIndex.HomeView, back[back.Count - 1]);

        // Back on home opens the quit dialog.
        home.OnBackAndroid();
        Engine.RunFrames(5);
        Assert.True(Dialog(scene, DialogIndex.QuitDialog).isActive);
    }

    /// <summary>
    /// Every hook appends its name to one static list that StepAnimation shares, giving a single
    /// ordered record; being static, it is cleared before use.
    /// </summary>
    public class StepView : BaseView
    {
        public static List<string> steps = new List<string>();
        public override void Setup(ViewParam param) { steps.Add("Setup"); }
        public override void PreShow() { steps.Add("PreShow"); }
        public override void OnShow() { steps.Add("OnShow"); }
        public override void ShowDone() { steps.Add("ShowDone"); }
        public override void PreHide() { steps.Add("PreHide"); }
        public override void OnHide() { steps.Add("OnHide"); }
        public override void HideDone() { steps.Add("HideDone"); }
    }

    public class StepAnimation : BaseViewAnimation
    {
        public override void ShowAnimation() { StepView.steps.Add("ShowAnimation"); }
        public override void HideAnimation() { StepView.steps.Add("HideAnimation"); }
    }

    [Fact]
    public void BaseViewAndBaseDialog_RunShowAndHideSteps()
    {
        // The root reset takes no tables; the static step list is emptied so earlier runs leave
        // nothing in it.
        TestScene.Fresh();
        StepView.steps.Clear();
        GameObject go = new GameObject("StepView");
        go.SetActive(false);
        // The animation sits on a child object, and its hooks appear between OnShow and ShowDone.
        new GameObject("Animation").AddComponent<StepAnimation>().transform.SetParent(go.transform);
        StepView view = go.AddComponent<StepView>();
        view.Show(null, () => StepView.steps.Add("callback"));
        // After three frames only Setup and PreShow have run; by fifteen the rest have run and the
        // callback comes last.
        Engine.RunFrames(3);
        Assert.Equal(new[] { "Setup", "PreShow" }, StepView.steps);
        Engine.RunFrames(12);
        Assert.Equal(new[] { "Setup", "PreShow", "OnShow", "ShowAnimation", "ShowDone", "callback" }, StepView.steps);
        StepView.steps.Clear();
        // The callback records activeSelf as it runs; True shows it runs before the view is
        // deactivated.
        view.Hide(() => StepView.steps.Add("callback while active " + go.activeSelf));
        Engine.RunFrames(15);
        Assert.Equal(new[] { "PreHide", "OnHide", "HideAnimation", "HideDone", "callback while active True" }, StepView.steps);
        Assert.False(go.activeSelf);

        // Dialogs sort above the last shown; HideDialog calls back before deactivating.
        MenuScene scene = new MenuScene();
        BaseDialog win = Dialog(scene, DialogIndex.WinDialog);
        BaseDialog lose = Dialog(scene, DialogIndex.LoseDialog);
        // The win dialog's object is active at once, while isActive turns true only after frames
        // run.
        scene.dialogManager.ShowDialog(DialogIndex.WinDialog);
        scene.dialogManager.ShowDialog(DialogIndex.LoseDialog);
        Assert.True(win.gameObject.activeSelf && !win.isActive);
        Engine.RunFrames(3);
        Assert.True(win.isActive && lose.isActive);
        Assert.Equal(win.GetComponent<Canvas>().sortingOrder + 1, lose.GetComponent<Canvas>().sortingOrder);
        bool activeAtCallback = false, quitCalled = false;
        scene.dialogManager.HideDialog(DialogIndex.WinDialog, () => activeAtCallback = win.gameObject.activeSelf);
        // The quit dialog was never shown, and hiding it does not call its callback.
        scene.dialogManager.HideDialog(DialogIndex.QuitDialog, () => quitCalled = true);
        Engine.RunFrames(3);
        Assert.True(activeAtCallback);
        Assert.False(quitCalled);
        Assert.False(win.gameObject.activeSelf || win.isActive);
        // HideAllDialog takes down the lose dialog still up.
        scene.dialogManager.HideAllDialog();
        Engine.RunFrames(3);
        Assert.False(lose.gameObject.activeSelf);
    }

    [Fact]
    public void Boot_ShowsLoadingViewUntilTheEventDataIsSettled()
    {
        // The save holds tokens of an earlier run, one of them not in this run's table.
        string player = "{\"currentUserLevel\":1,\"playerEventData\":{\"timeStartEvent\":\"2000-01-01 00:00:00\",\"dicCollectEventData\":{\"1\":{\"idToken\":1,\"amountToken\":5},\"9\":{\"idToken\":9,\"amountToken\":5}}}}";
        // The save's event start is older than this run's, and token 9 has no row in this run's
        // table; after boot the collect data is empty.
        MenuScene scene = Scene(new Dictionary<string, string>
        {
            { "DataTable/ConfigDefault", "{\"lstTip\":\"tip_a\"}" },
            { "I2Languages", "{\"tip_a\":\"Aim for the head\"}" }
        }, Event("Collect", DateTime.Now.AddHours(-1)), player);
        LoadingView loading = scene.loading;
        // The loading view is up before any view is current.
        Assert.True(Engine.RunUntil(() => loading.gameObject.activeSelf, 3600));
        Assert.Null(scene.viewManager.currentView);
        // The tip key from lstTip is looked up in I2Languages and shown after a rich-text label.
        Assert.Equal("<color=#ffd700>Tip: </color>Aim for the head", Field<Text>(loading, "txtTip").text);
        // Home comes up beneath the loading view, which stays with its bar at the full 800 width
        // and its particles playing.
        Assert.True(Engine.RunUntil(() => scene.home.gameObject.activeSelf, 3600));
        Assert.True(loading.gameObject.activeSelf);
        Assert.Equal(800f, loading.loadingImage.sizeDelta.x);
        Assert.True(loading.loadingViewParticles.particlesLoading.isPlaying);
        Assert.False(Shown(scene.home, "goNotifyEvent"));
        Assert.Empty(scene.dataAPI.GetCollectEventData());
        // The loading view leaves within 60, its bar back at 0 and exactly one of its images
        // active.
        Assert.True(Engine.RunUntil(() => !loading.gameObject.activeSelf, 60));
        Assert.Equal(0f, loading.loadingImage.sizeDelta.x);
        Assert.Single(Field<List<Image>>(loading, "listImageLoading"), x => x.gameObject.activeSelf);
        Assert.Equal(new[] { ViewIndex.HomeView }, scene.systemUI.topBarControl.listViewToBack);
        Assert.Throws<InvalidCastException>(() => loading.ActionWithParam(1));
    }

    /// <summary>
    /// Console.Out is swapped for a StringWriter to capture what Main prints, and finally restores
    /// it even when Main throws.
    /// </summary>
    static string RunStart(out int exitCode)
    {
        TextWriter console = Console.Out;
        StringWriter output = new StringWriter();
        Console.SetOut(output);
        try { exitCode = Program.Main(); }
        finally { Console.SetOut(console); }
        return output.ToString();
    }

    [Fact]
    public void Start_PrintsHomeWithLiveEventAndFailsWhenBootStops()
    {
        // A collect event that began an hour ago is live, so home lists its event image and start
        // text.
        TestScene.Fresh(null, Event("Collect", DateTime.Now.AddHours(-1)));
        string output = RunStart(out int code);
        Assert.Equal(0, code);
        Assert.Contains("HomeView shows: imgEvent, txtTimeStartEvent", output);

        // Fresh writes the tables under Resources/DataTable; without ConfigWeapon.json the boot
        // stops and Main returns non-zero.
        string root = TestScene.Fresh();
        File.Delete(Path.Combine(root, "Resources", "DataTable", "ConfigWeapon.json"));
        RunStart(out code);
        Assert.NotEqual(0, code);
    }
}
