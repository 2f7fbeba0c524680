/*
 * Builds the menu scene in code. Managers sit under an inactive root, and a Canvas child of that
 * root holds the views and dialogs. A separate inactive Prefabs object holds the templates that
 * views and managers point at. Add, View and Dialog each create a new GameObject per component,
 * and Set writes private fields by reflection. The steps must run in order: viewManager and
 * dialogManager must exist before View or Dialog registers anything, and canvas must exist before
 * the first view. Because root stays inactive until the end, no Awake or OnEnable runs on any
 * component until every reference is wired.
 */
using System;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Unity's part of the menu scene: its managers, the views and dialogs of its canvas (each with a
/// show/hide animation child) and the prefabs they instantiate, built under an inactive root and then
/// woken as a scene load does. The sprite names given are the scene's UI art.
/// </summary>
public class MenuScene
{
    /// <summary>
    /// root and its children wake together at the end. prefabs is never parented to root and is
    /// never activated here, so its templates stay dormant.
    /// </summary>
    public GameObject root, canvas, prefabs;
    public ConfigManager configManager;
    public BootLoaderManager bootLoader;
    public DataAPIManager dataAPI;
    public ViewManager viewManager;
    public DialogManager dialogManager;
    public SystemUIControl systemUI;
    public RewardController rewardController;
    public TutorialManager tutorial;
    public EventLogManager eventLog;
    public EventUIManager eventUI;
    public HomeView home;
    public CollectEventView collectEvent;
    public ProgressEventView progressEvent;
    public GachaView gacha;
    public LoadingView loading;
    public OneTimeDealDialog oneTimeDeal;

    public MenuScene(params string[] spriteNames)
    {
        root = new GameObject("MenuScene");
        // While root is inactive, Awake and OnEnable of every component added under it are
        // deferred until root is switched on.
        root.SetActive(false);
        prefabs = new GameObject("Prefabs");
        prefabs.SetActive(false);

        configManager = Add<ConfigManager>(root);
        bootLoader = Add<BootLoaderManager>(root);
        dataAPI = Add<DataAPIManager>(root);
        Add<GameTimestampManager>(root);
        viewManager = Add<ViewManager>(root);
        dialogManager = Add<DialogManager>(root);
        systemUI = Add<SystemUIControl>(root);
        systemUI.spriteUIArray = Sprites(spriteNames);
        // The chained assignment makes all three fields refer to one array of six sprites, so a
        // change to one field's elements shows in the others.
        systemUI.arrSpriteBgRareMaterial = systemUI.arrSpriteStarMaterial = systemUI.arrSpriteStarSkin = Sprites("rare0", "rare1", "rare2", "rare3", "rare4", "rare5");
        // This single inactive ItemRewardEvent is shared as the reward template by
        // RewardController, ProgressEventView and GoTradeRewardEvent.
        GameObject itemReward = Add<ItemRewardEvent>(prefabs).gameObject;
        rewardController = Add<RewardController>(root);
        rewardController.goPrefabReward = itemReward;
        tutorial = Add<TutorialManager>(root);
        // goTutorial is switched off before root wakes, so it never appears active.
        tutorial.goTutorial.SetActive(false);
        Add<SoundManager>(root);
        eventLog = Add<EventLogManager>(root);
        eventUI = Add<EventUIManager>(root);
        eventUI.spriteUIArray = Sprites(spriteNames);
        Add<QuestController>(root);
        Add<Purchaser>(root);

        canvas = new GameObject("Canvas");
        canvas.transform.SetParent(root.transform, false);
        home = View<HomeView>(ViewIndex.HomeView);
        gacha = View<GachaView>(ViewIndex.GachaView);
        GachaViewScrollerControl scroller = Add<GachaViewScrollerControl>(gacha.gameObject);
        Set(scroller, "gachaCellViewPrefab", Add<GachaViewCellView>(prefabs));
        // The true argument is needed because View leaves the gacha GameObject inactive, and
        // without it inactive children would not be searched.
        scroller.GetComponentInChildren<EnhancedUI.EnhancedScroller.EnhancedScroller>(true).Loop = true;
        Set(scroller, "gachaView", gacha);
        Set(gacha, "gachaViewScrollerControl", scroller);
        Add<OpenChestControl>(gacha.gameObject).gachaView = gacha;
        progressEvent = View<ProgressEventView>(ViewIndex.ProgressEventView);
        Set(progressEvent, "itemRewardEvent", itemReward);
        Set(progressEvent, "goMissionInfoEvent", Add<MissionInfoEvent>(prefabs).gameObject);
        // Unlike the other templates, these two WeaponInfoEvent objects are children of the view
        // itself, not of prefabs.
        Set(progressEvent, "listWeaponInfoEvent", new System.Collections.Generic.List<WeaponInfoEvent> { Add<WeaponInfoEvent>(progressEvent.gameObject), Add<WeaponInfoEvent>(progressEvent.gameObject) });
        collectEvent = View<CollectEventView>(ViewIndex.CollectEventView);
        GoTradeRewardEvent trade = Add<GoTradeRewardEvent>(prefabs);
        Set(trade, "itemRewardEvent", itemReward);
        trade.goTradeEventPrefabParticles = Add<GoTradeEventPrefabParticles>(trade.gameObject);
        Set(collectEvent, "goTradeRewardEvent", trade.gameObject);
        Set(collectEvent, "goTokenEvent", Add<GoTokenEvent>(prefabs).gameObject);
        Set(collectEvent, "goDescriptionToken", Add<GoDescriptionTokenEvent>(prefabs).gameObject);
        View<AchievementView>(ViewIndex.AchievementView);
        // Fills every ViewIndex value that has no view yet with an EmptyView named after the
        // index. For example, if only HomeView, GachaView, ProgressEventView, CollectEventView and
        // AchievementView exist, every other value gets one EmptyView.
        foreach (ViewIndex index in Enum.GetValues(typeof(ViewIndex)))
        {
            if (viewManager.listView.Find(x => x.viewIndex == index) == null)
            {
                View<EmptyView>(index).name = index.ToString();
            }
        }
        // LoadingView has no ViewIndex of its own, so it is not one of the switched views.
        loading = View<LoadingView>(ViewIndex.HomeView);
        // View registered the loading view under HomeView. Removing it leaves home as the only
        // listView entry for that index.
        viewManager.listView.Remove(loading);
        bootLoader.loadingView = loading;
        loading.loadingViewParticles = Add<LoadingViewParticles>(loading.gameObject);
        // Gives the loading bar a fixed size of 800 by 40.
        loading.imgLoadingBar.GetComponent<RectTransform>().sizeDelta = new Vector2(800, 40);
        Set(loading, "listImageLoading", new System.Collections.Generic.List<Image> { Add<Image>(loading.gameObject), Add<Image>(loading.gameObject) });

        oneTimeDeal = Dialog<OneTimeDealDialog>(DialogIndex.OneTimeDealDialog);
        Set(oneTimeDeal, "goPrefabGun", Add<PrefabObjectGun>(prefabs).gameObject);
        Set(oneTimeDeal, "goPrefabItem", Add<PrefabObjectItem>(prefabs).gameObject);
        // Every DialogIndex value other than OneTimeDealDialog gets a plain BaseDialog, so each
        // index ends up with exactly one dialog in listDialog.
        foreach (DialogIndex index in Enum.GetValues(typeof(DialogIndex)))
        {
            if (index != DialogIndex.OneTimeDealDialog)
            {
                Dialog<BaseDialog>(index);
            }
        }

        // The scene loads: everything active wakes; dialogs wake hidden, as the scene keeps them.
        root.SetActive(true);
        dialogManager.listDialog.ForEach(x => x.gameObject.SetActive(false));
    }

    /// <summary>
    /// Creates an inactive GameObject named after T under canvas, with an animation child, then
    /// sets the index and registers the view. The view stays hidden after root wakes until
    /// something activates it.
    /// </summary>
    private T View<T>(ViewIndex index) where T : BaseView
    {
        GameObject go = new GameObject(typeof(T).Name);
        go.SetActive(false);
        go.transform.SetParent(canvas.transform, false);
        Add<BaseViewAnimation>(go);
        T view = go.AddComponent<T>();
        view.viewIndex = index;
        viewManager.listView.Add(view);
        return view;
    }

    /// <summary>
    /// Unlike View, the GameObject is named after the index and left active, so the dialog wakes
    /// with root before being hidden.
    /// </summary>
    private T Dialog<T>(DialogIndex index) where T : BaseDialog
    {
        GameObject go = new GameObject(index.ToString());
        go.transform.SetParent(canvas.transform, false);
        Add<BaseDialogAnimation>(go);
        T dialog = go.AddComponent<T>();
        dialog.index = index;
        dialogManager.listDialog.Add(dialog);
        return dialog;
    }

    /// <summary>
    /// Each call creates a new child named after T, so two calls with the same T create two
    /// separate objects. false keeps the child's local transform values rather than preserving its
    /// world position.
    /// </summary>
    private static T Add<T>(GameObject parent) where T : Component
    {
        GameObject go = new GameObject(typeof(T).Name);
        go.transform.SetParent(parent.transform, false);
        return go.AddComponent<T>();
    }

    /// <summary>
    /// Each name becomes its own sprite over a new 1×1 texture; only the names differ.
    /// </summary>
    private static Sprite[] Sprites(params string[] names)
    {
        return Array.ConvertAll(names, x =>
        {
            Sprite sprite = Sprite.Create(new Texture2D(1, 1), new Rect(0, 0, 1, 1), new Vector2());
            sprite.name = x;
            return sprite;
        });
    }

    /// <summary>Sets a private serialized field, as the scene file does.</summary>
    private static void Set(object target, string field, object value)
    {
        // The field is looked up by name on the runtime type. A private field declared on a base
        // class is not found this way, and a missing name makes GetField return null, which throws
        // on SetValue.
        target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).SetValue(target, value);
    }
}
