/*
 * Exercises UI and gameplay widgets one by one. Most tests call TestScene.Fresh, build bare
 * GameObjects carrying the component under test, step simulated frames with Engine.RunFrames, then
 * assert on transforms, materials and active flags. Drags bypass any event system and are fed
 * straight into the handler interfaces. Test parallelization is off for the assembly, because
 * Fresh resets the engine and sets process-wide environment variables.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text;
using BestHTTP.Forms;
using UnityEngine;
using UnityEngine.EventSystems;
using Xunit;

public class WidgetTests
{
    /// <summary>
    /// Shader name that every material controller is expected to use at Graphics level -1.
    /// </summary>
    const string Unlit = "Mobile/Unlit (Supports Lightmap)";

    /// <summary>
    /// Each material starts on the shader found for "orig", so a different name in an assertion
    /// shows that a component swapped it.
    /// </summary>
    static Material Mat() { return new Material(Shader.Find("orig")); }

    /// <summary>
    /// Sends begin, one drag and end to the same target; the single OnDrag carries the whole move,
    /// e.g. (500,0) to (440,0) gives delta (-60,0).
    /// </summary>
    static void Drag(object target, Vector2 from, Vector2 to)
    {
        ((IBeginDragHandler)target).OnBeginDrag(new PointerEventData { position = from });
        ((IDragHandler)target).OnDrag(new PointerEventData { position = to, delta = new Vector2(to.x - from.x, to.y - from.y) });
        ((IEndDragHandler)target).OnEndDrag(new PointerEventData { position = to });
    }

    [Fact]
    public void GraphicsLevel_AppliedOnStart()
    {
        // Each iteration calls Fresh, so objects and player data from the previous level do not
        // carry over.
        foreach (int level in new[] { -1, 0, 2 })
        {
            TestScene.Fresh();
            // The level is stored before any component exists, because the assertions check what
            // the components set up on their first frame.
            PlayerPrefs.SetInt("Graphics", level);
            GameObject go = new GameObject("Soldier");
            WeaponGraphicControl weapon = go.AddComponent<WeaponGraphicControl>();
            weapon.shaderlow = Shader.Find("low"); weapon.shaderFast = Shader.Find("fast"); weapon.shaderUltra = Shader.Find("ultra");
            weapon.mats = new[] { Mat() };
            SoldierGraphicControl body = go.AddComponent<SoldierGraphicControl>();
            body.shaderReg = Shader.Find("reg"); body.shaderUltra = Shader.Find("ultra");
            body.mats = new[] { Mat() };
            GraphicMapControl map = go.AddComponent<GraphicMapControl>();
            map.shaderFast = Shader.Find("fast"); map.shaderUltra = Shader.Find("ultra");
            map.mats = new[] { Mat() };
            map.effectmaps = new[] { new GameObject("effect") };
            map.probeReflects = new[] { new GameObject("probe") };
            map.probeReflects[0].SetActive(false);
            SoldierControl soldier = go.AddComponent<SoldierControl>();
            // Starting inside the helicopter lets the delayed shadow be observed below.
            soldier.isInHelicopter = true;
            SoldierObjectControl objects = go.AddComponent<SoldierObjectControl>();
            objects.regObject = new[] { new GameObject("reg") };
            objects.heightObject = new[] { new GameObject("high") };
            Engine.RunFrames(1);

            string[] shaders = { weapon.mats[0].shader.name, body.mats[0].shader.name, map.mats[0].shader.name };
            if (level == -1) Assert.Equal(new[] { Unlit, Unlit, Unlit }, shaders);
            if (level == 0) Assert.Equal(new[] { "low", "Mobile/Diffuse", "fast" }, shaders);
            if (level == 2) Assert.Equal(new[] { "ultra", "ultra", "ultra" }, shaders);
            // Only level 0 expects the weapon material's _Shininess at 0.8; every other level
            // expects 0.
            Assert.Equal(level == 0 ? 0.8f : 0f, weapon.mats[0].GetFloat("_Shininess"));
            Assert.Equal(level == 2, map.effectmaps[0].activeSelf);
            // The probe was made inactive above, and every level expects it switched back on.
            Assert.True(map.probeReflects[0].activeSelf);
            bool high = level != 0;
            // Level 0 expects the regular objects shown; levels -1 and 2 expect the high objects
            // shown.
            Assert.Equal((!high, high), (objects.regObject[0].activeSelf, objects.heightObject[0].activeSelf));
            // At level 0 the shadow is expected on at once, so the delay check is skipped.
            if (!high)
            {
                Assert.True(objects.goShadow.activeSelf);
                continue;
            }
            // The shadow waits four seconds, then for the soldier to leave the helicopter.
            Engine.RunFrames(300);
            Assert.False(objects.goShadow.activeSelf);
            soldier.isInHelicopter = false;
            Engine.RunFrames(1);
            Assert.True(objects.goShadow.activeSelf);
        }
    }

    [Fact]
    public void PageScroll_TurnsClampsAndTweensPages()
    {
        TestScene.Fresh();
        PageScroll pages = new GameObject("Pages").AddComponent<PageScroll>();
        pages.numberPage = 3;
        RectTransform rect = (RectTransform)pages.transform;
        Func<float> x = () => rect.anchoredPosition.x;
        Assert.False(pages.buttonPreviousGO.activeSelf);

        // With pages 530 pixels apart, a tenth is 53, so this 50-pixel drag only follows the
        // finger to x = -50 and then tweens back to page 0, while the 60-pixel drag below turns to
        // page 1.
        Drag(pages, new Vector2(500, 0), new Vector2(450, 0)); // under a tenth of a page
        Assert.Equal(-50f, x());
        Engine.RunFrames(20);
        Assert.Equal((0, 0f), (pages.CurrentIndexPage, x()));

        Drag(pages, new Vector2(500, 0), new Vector2(440, 0));
        Engine.RunFrames(20);
        Assert.Equal((1, -530f), (pages.CurrentIndexPage, x()));
        Assert.True(pages.buttonPreviousGO.activeSelf && pages.buttonNextGO.activeSelf);

        // The next button hides at once, before the tween ends, because page 2 is the last of
        // three.
        pages.MovePageScroll(1);
        Assert.False(pages.buttonNextGO.activeSelf);
        Engine.RunFrames(15);
        // After 15 frames x lies strictly between pages, which shows a tween rather than a jump.
        Assert.InRange(x(), -1059f, -531f);
        Engine.RunFrames(20);
        Assert.Equal((2, -1060f), (pages.CurrentIndexPage, x()));

        Drag(pages, new Vector2(500, 0), new Vector2(100, 0)); // past the last page
        Engine.RunFrames(20);
        Assert.Equal((2, -1060f), (pages.CurrentIndexPage, x()));

        // Out-of-range indices are expected to clamp, -4 to 0 and 9 to 2; the index for 9 is
        // checked without running frames, so it must change when JumpToIndex is called.
        pages.JumpToIndex(-4);
        Engine.RunFrames(20);
        Assert.Equal((0, 0f), (pages.CurrentIndexPage, x()));
        Assert.False(pages.buttonPreviousGO.activeSelf);
        Assert.True(pages.buttonNextGO.activeSelf);
        pages.JumpToIndex(9);
        Assert.Equal(2, pages.CurrentIndexPage);
    }

    [Fact]
    public void SwipeDetect_FiresPastEightyPixels()
    {
        TestScene.Fresh();
        SwipeDetect swipe = new GameObject("Swipe").AddComponent<SwipeDetect>();
        List<string> got = new List<string>();
        swipe.OnLeftSwipe.AddListener(() => got.Add("left"));
        swipe.OnRightSwipe.AddListener(() => got.Add("right"));
        // Moves of 90 pixels left and right fire, 70 pixels does not, and a 300-pixel vertical
        // move fires neither.
        Drag(swipe, new Vector2(500, 0), new Vector2(410, 0));
        Drag(swipe, new Vector2(500, 0), new Vector2(590, 0));
        Drag(swipe, new Vector2(500, 0), new Vector2(430, 0));
        Drag(swipe, new Vector2(500, 0), new Vector2(500, 300));
        Assert.Equal(new[] { "left", "right" }, got);
    }

    [Fact]
    public void RotateObject_DragRotatesAndReleaseEasesBack()
    {
        TestScene.Fresh();
        RotateObject rotate = new GameObject("Rotate").AddComponent<RotateObject>();
        Transform model = new GameObject("Model").transform;
        rotate.RotateTrans = model;
        // The y angle of 10 is the rest angle the model should ease back to after release.
        rotate.originEulerAngle = new Vector3(0, 10, 0);

        // A 30-pixel move to the left is expected to raise y from 0 to 30.
        Drag(rotate, new Vector2(500, 0), new Vector2(470, 0));
        Assert.Equal(30f, model.eulerAngles.y, 2);
        // Halfway (20) after 30 frames and at the rest angle after 61, so the ease lasts about 60
        // frames.
        Engine.RunFrames(30);
        Assert.Equal(20f, model.eulerAngles.y, 0);
        Engine.RunFrames(31);
        Assert.Equal(10f, model.eulerAngles.y, 2);

        // A new drag stops the ease back where it is.
        model.rotation = Quaternion.Euler(0, 40, 0);
        rotate.originEulerAngle = Vector3.zero;
        ((IEndDragHandler)rotate).OnEndDrag(new PointerEventData());
        Engine.RunFrames(30);
        ((IBeginDragHandler)rotate).OnBeginDrag(new PointerEventData());
        // The angle must hold still once a drag begins; held should be near 20, halfway from 40
        // toward 0 after 30 frames.
        float held = model.eulerAngles.y;
        Engine.RunFrames(40);
        Assert.Equal(held, model.eulerAngles.y, 2);
        Assert.InRange(held, 15f, 25f);
    }

    [Fact]
    public void HelperMethods_PickFromListAndByWeight()
    {
        List<string> list = new List<string> { "a", "b", "c" };
        HashSet<string> picked = new HashSet<string>();
        // 300 draws must hit all three items, so none is left out.
        for (int i = 0; i < 300; i++) picked.Add(HelperMethods.GetRandomObjectInList(list));
        Assert.Equal(list, picked.OrderBy(s => s));

        int[] counts = new int[3];
        // Weights 20, 0 and 30: the zero weight must never win, and index 0 should win about 20/50
        // of 10000 draws, 4000, within ten percent.
        for (int i = 0; i < 10000; i++) counts[HelperMethods.ChooseObjectWithPercent(new List<int> { 20, 0, 30 })]++;
        Assert.Equal(0, counts[1]);
        Assert.InRange(counts[0], 3600, 4400);
        // With only the last weight above zero, a single call must return index 2.
        Assert.Equal(2, HelperMethods.ChooseObjectWithPercent(new List<int> { 0, 0, 5 }));
    }

    [Fact]
    public void RawJsonForm_EncodesFieldsAndCachesUntilChanged()
    {
        RawJsonForm form = new RawJsonForm();
        // Values are written as JSON strings even when numeric; quotes inside a value are escaped,
        // and fields keep the order they were added.
        form.AddField("user", "7");
        form.AddField("name", "Ann \"A\"");
        byte[] data = form.GetData();
        Assert.Equal("{\"user\":\"7\",\"name\":\"Ann \\\"A\\\"\"}", Encoding.UTF8.GetString(data));
        // GetData is expected to return the same array until a field is added, then a new encoding
        // with the field at the end.
        Assert.Same(data, form.GetData());
        form.AddField("level", "3");
        Assert.EndsWith(",\"level\":\"3\"}", Encoding.UTF8.GetString(form.GetData()));
    }

    [Fact]
    public void AttachToScreenEdge_PlacesWallsAtCameraEdges()
    {
        TestScene.Fresh();
        Camera cam = new GameObject("Main Camera").AddComponent<Camera>();
        cam.orthographicSize = 5;
        cam.aspect = 1.6f;
        // The type is looked up by name in the assembly that holds QuestController, and its
        // private _edge field is set by reflection.
        Type type = typeof(QuestController).Assembly.GetType("Opencoding.Console.Demo.AttachToScreenEdge");
        FieldInfo edge = type.GetField("_edge", BindingFlags.Instance | BindingFlags.NonPublic);
        Transform[] walls = new Transform[3];
        for (int i = 0; i < 3; i++)
        {
            Component wall = new GameObject("Wall").AddComponent(type);
            edge.SetValue(wall, Enum.ToObject(edge.FieldType, i)); // LEFT, RIGHT, BOTTOM
            walls[i] = wall.transform;
        }
        Engine.RunFrames(1);
        // Size 5 and aspect 1.6 give half-extents 5 and 8; the left wall, 15 thick, sits at -8 -
        // 7.5 = -15.5 and spans the full height 10, and the bottom wall sits at -5 - 7.5 = -12.5
        // and spans the full width 16.
        Assert.Equal((new Vector3(-15.5f, 0, 0), new Vector3(15, 10, 1)), (walls[0].position, walls[0].localScale));
        Assert.Equal((new Vector3(15.5f, 0, 0), new Vector3(15, 10, 1)), (walls[1].position, walls[1].localScale));
        Assert.Equal((new Vector3(0, -12.5f, 0), new Vector3(16, 15, 1)), (walls[2].position, walls[2].localScale));
    }

    [Fact]
    public void QuestController_RaisesToSubscribers()
    {
        TestScene.Fresh();
        new GameObject("Quest").AddComponent<QuestController>();
        // The component just added is reached through SingletonMono<QuestController>.instance.
        QuestController quests = SingletonMono<QuestController>.instance;
        QuestActionData action = new QuestActionData { questActionType = QuestActionType.GetItem };
        QuestData quest = new QuestData();
        // The action is logged twice, but got expects it once, so this unsubscribed call must not
        // throw or be delivered later.
        quests.LogQuest(action); // no subscribers yet
        List<object> got = new List<object>();
        quests.onQuestCollectDataHandle += d => got.Add(d);
        quests.triggerQuestEvent += t => got.Add(t);
        quests.rewardQuestEvent += q => got.Add(q);
        quests.LogQuest(action);
        quests.TriggerCalculateQuest((QuestTriggerType)0);
        quests.QuestReward(quest);
        // Each event must deliver its own argument once, in the order the calls were made.
        Assert.Equal(new object[] { action, (QuestTriggerType)0, quest }, got);
    }
}
