/*
 * Exercises the gacha screen's chest scroller, its reward tile and its possible-reward preview
 * against data tables given as JSON and keyed by resource path. Each test begins with Start, which
 * resets the test scene with those tables, builds a menu scene that knows the listed sprite names
 * and waits for home to appear. The components keep their UI parts in non-public fields, so Get
 * reads them by reflection, and the assertions compare sprite names, texts and active flags.
 */
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

public class GachaTests
{
    /// <summary>
    /// Chest 2 is the only chest with watch_ad, and the preview test uses it for the plain cash
    /// sprite. Weapon 7 shares weaponType 1 with material 5 while weapon 8 has 0, and material 5
    /// has materialType 3; the material notify cases depend on both matches.
    /// </summary>
    static readonly Dictionary<string, string> Data = new Dictionary<string, string>
    {
        ["DataTable/ConfigChest"] = "{'records':[{'id':1,'prefab_name':'c1'},{'id':2,'prefab_name':'c2','watch_ad':true},{'id':3,'prefab_name':'c3'}]}",
        ["DataTable/ConfigItem"] = "{'records':[{'id':1,'item_name':'Cash','description':'dc','image_name':'cash','item_type':'cash'},{'id':2,'item_name':'Key','image_name':'key','item_type':1}]}",
        ["DataTable/ConfigItemBattle"] = "{'records':[{'id':4,'item_name':'Grenade','description':'dg','image_name':'gren'}]}",
        ["DataTable/ConfigMaterial"] = "{'records':[{'id':5,'material_name':'Steel','description':'dm','image_name':'steel','rare':2,'weaponType':1,'materialType':3}]}",
        ["DataTable/ConfigSkin"] = "{'records':[{'id':6,'skin_name':'Gold','description':'ds','image_name':'gold','rare':1}]}",
        ["DataTable/ConfigWeapon"] = "{'records':[{'id':7,'weaponType':1},{'id':8,'weaponType':0}]}",
    };

    /// <summary>
    /// The sprite names passed to the scene are the ones the assertions expect, including the
    /// cash-pack sprite the preview shows for three cash. Assert.True fails the test if home is not
    /// active within the bound of 3600.
    /// </summary>
    static MenuScene Start()
    {
        TestScene.Fresh(Data);
        MenuScene scene = new MenuScene("c1", "c2", "c3", "cash", "key", "gren", "steel", "gold", "image_cash_pack_3");
        Assert.True(Engine.RunUntil(() => scene.home.gameObject.activeSelf, 3600));
        return scene;
    }

    /// <summary>
    /// Only non-public instance fields declared on the runtime type are found; for a wrong name
    /// GetField returns null, and GetValue then throws NullReferenceException.
    /// </summary>
    static object Get(object o, string field)
    {
        return o.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(o);
    }

    [Fact]
    public void GachaViewSetupFillsOneCellPerChestAndMovesTheSelection()
    {
        MenuScene scene = Start();
        GachaView view = scene.gacha;
        GachaViewScrollerControl control = view.GetComponentInChildren<GachaViewScrollerControl>(true);
        // Widening the scroller to 1050 before the view opens leaves room for exactly three cells
        // at the 350 spacing that middle checks.
        var scroller = (EnhancedUI.EnhancedScroller.EnhancedScroller)Get(control, "myScroller");
        ((RectTransform)scroller.transform).sizeDelta = new Vector2(1050, 350);
        // The view keeps the weapon 7 param, as asserted below; twenty frames let the scroller lay
        // out its cells.
        scene.viewManager.SwitchView(ViewIndex.GachaView, new GachaViewParam { idWeapon = 7 });
        Engine.RunFrames(20);

        // Three chest records give cells at indices 0 to 2 and none at index 3.
        var cells = Enumerable.Range(0, 3).Select(i => (GachaViewCellView)scroller.GetCellViewAtIndex(i)).ToList();
        Assert.Null(scroller.GetCellViewAtIndex(3));
        Assert.Equal(new[] { "c1", "c2", "c3" }, cells.Select(c => ((Image)Get(c, "imgChest")).sprite.name));
        Assert.Equal(7, view.gachaViewParam.idWeapon);
        // Assert.Single fails unless exactly one cell shows its selection mark, so every call of
        // selected also proves the mark is on one chest only.
        System.Func<int> selected = () => Assert.Single(cells, c => ((GameObject)Get(c, "goSelected")).activeSelf).DataIndex;
        // The looping scroller shows three cells; the selected chest is the middle one.
        System.Action<int> middle = i => Assert.Equal((i, 350f), (selected(), ((RectTransform)cells[i].transform).anchoredPosition.x - scroller.ScrollPosition));
        // Right after opening, chest 0 is selected and sits 350 past the scroll position.
        middle(0);

        // A one-cell drag left from the opening snaps chest 1 to the middle and selects it.
        scroller.OnBeginDrag(new PointerEventData());
        // The -350 delta is one cell width; begin, drag and end come in the order pointer events
        // arrive.
        scroller.OnDrag(new PointerEventData { delta = new Vector2(-350, 0) });
        scroller.OnEndDrag(new PointerEventData());
        middle(1);

        // The argument steps the selection and wraps over the three chests: +1 takes 1 to 2, then
        // 2 to 0; -1 takes 0 to 2, 2 to 1 and 1 to 0.
        control.OnChangeSelectedWeapon(1);
        middle(2);
        control.OnChangeSelectedWeapon(1);
        middle(0);
        control.OnChangeSelectedWeapon(-1);
        middle(2);
        control.OnChangeSelectedWeapon(-1);
        middle(1);
        control.OnChangeSelectedWeapon(-1);
        middle(0);

        // A click selects chest 1 at once, but centring it takes frames, so middle is checked only
        // after ten more.
        cells[1].OnClickChest();
        Assert.Equal(1, selected());
        Engine.RunFrames(10);
        middle(1);
    }

    [Fact]
    public void RewardTileFillsEachTypeLogsBattleItemsAndMarksTheWantedMaterial()
    {
        // The tile reads the gacha view's param through this control, which the material loop
        // below changes.
        OpenChestControl parent = Start().gacha.GetComponentInChildren<OpenChestControl>(true);
        List<QuestActionData> logged = new List<QuestActionData>();
        QuestController.instance.onQuestCollectDataHandle += logged.Add;
        GameObject go = new GameObject("Tile");
        CanvasGroup group = go.AddComponent<CanvasGroup>();
        GachaViewPrefabItemRewarded tile = go.AddComponent<GachaViewPrefabItemRewarded>();
        System.Func<string, string> text = f => ((Text)Get(tile, f)).text;
        System.Func<string, Image> image = f => (Image)Get(tile, f);
        GameObject notify = (GameObject)Get(tile, "goNotify");

        // A battle item shows its amount as x3 and takes its name, description and image from
        // ConfigItemBattle record 4.
        tile.SetInfoReward(new RewardData { objectType = ObjectType.item_battle, objectID = 4, amountReward = 3 }, parent);
        Assert.Equal(new[] { "x3", "Grenade", "dg", "gren" }, new[] { text("txtRewardAmount"), text("txtRewardName"), text("txtRewardDescription"), image("imgItemReward").sprite.name });
        var quest = Assert.IsType<QuestActionGetItemData>(Assert.Single(logged));
        Assert.Equal((QuestActionType.GetItem, 4), (quest.questActionType, quest.idItem));
        // The group starts fully transparent and is opaque after twenty frames.
        Assert.Equal(0f, group.alpha);
        Engine.RunFrames(20);
        Assert.Equal(1f, group.alpha);

        // Material: rarity shown; notify only when weapon type and material type both fit the param.
        foreach (var (param, marked) in new[] {
            (new GachaViewParam { idWeapon = 7, idMaterialType = 3 }, true), (null, false),
            (new GachaViewParam { idWeapon = 8, idMaterialType = 3 }, false), (new GachaViewParam { idWeapon = 7, idMaterialType = 2 }, false),
            (new GachaViewParam { idWeapon = 99, idMaterialType = 3 }, false) })
        {
            // Only the first case matches both weaponType 1 of weapon 7 and materialType 3; a null
            // param, weapon 8 with type 0, material type 2 and the unknown weapon 99 each leave
            // the mark off.
            parent.gachaView.gachaViewParam = param;
            tile.SetInfoReward(new RewardData { objectType = ObjectType.material, objectID = 5, amountReward = 1 }, parent);
            Assert.Equal(marked, notify.activeSelf);
        }
        // Rare 2 picks the sprite named rare2 for both the background and the star count.
        Assert.Equal(new[] { "Steel", "steel", "rare2", "rare2" }, new[] { text("txtRewardName"), image("imgItemReward").sprite.name, image("imgBgMaterial").sprite.name, image("imgNumberStar").sprite.name });
        Assert.True(image("imgBgMaterial").gameObject.activeSelf && image("imgNumberStar").gameObject.activeSelf);

        // A skin of rare 1 shows rare1 on its own star image and hides the notify mark and both
        // material images.
        tile.SetInfoReward(new RewardData { objectType = ObjectType.skin, objectID = 6, amountReward = 1 }, parent);
        Assert.Equal(new[] { "Gold", "ds", "gold", "rare1" }, new[] { text("txtRewardName"), text("txtRewardDescription"), image("imgItemReward").sprite.name, image("imgStarSkin").sprite.name });
        Assert.False(notify.activeSelf || image("imgBgMaterial").gameObject.activeSelf || image("imgNumberStar").gameObject.activeSelf);

        tile.SetInfoReward(new RewardData { objectType = ObjectType.item, objectID = 1, amountReward = 2 }, parent);
        Assert.Equal(new[] { "Cash", "dc", "cash" }, new[] { text("txtRewardName"), text("txtRewardDescription"), image("imgItemReward").sprite.name });
        Assert.False(image("imgStarSkin").gameObject.activeSelf);
        // A gun part shows a fixed name, while the description still reads dc, as the cash item
        // left it.
        tile.SetInfoReward(new RewardData { objectType = ObjectType.gun_part, objectID = 7, amountReward = 1 }, parent);
        Assert.Equal(new[] { "Gun Part", "dc" }, new[] { text("txtRewardName"), text("txtRewardDescription") });
        // Only the battle item logged a quest action; materials, skins, items and gun parts add
        // none.
        Assert.Single(logged);
    }

    [Fact]
    public void PossibleRewardShowsEachTypeAndTheCashPackOnlyForCashInChestsWithoutAds()
    {
        Start();
        // The preview sits on a bare object; Start still supplies the tables and sprites it looks
        // up.
        PrefabPossibleReward preview = new GameObject("Preview").AddComponent<PrefabPossibleReward>();
        // Cash in chest 1 shows the pack sprite for its amount, while chest 2, the one with
        // watch_ad, shows the plain cash sprite. In these cases amounts of 1 show bare and larger
        // ones carry a plus.
        foreach (var (chest, type, id, amount, sprite, text) in new[] {
            (1, ObjectType.item, 1, 3, "image_cash_pack_3", "+3"), (2, ObjectType.item, 1, 1, "cash", "1"),
            (1, ObjectType.item, 2, 2, "key", "+2"), (1, ObjectType.item_battle, 4, 5, "gren", "+5"),
            (1, ObjectType.material, 5, 1, "steel", "1"), (1, ObjectType.skin, 6, 4, "gold", "+4") })
        {
            preview.Setup(chest, type, id, amount);
            Assert.Equal((sprite, text, true), (preview.imgItem.sprite.name, preview.txtAmount.text, preview.txtAmount.gameObject.activeSelf));
            Assert.Equal(type == ObjectType.material, preview.imgBgRareMaterial.gameObject.activeSelf && preview.imgStar.gameObject.activeSelf);
            Assert.Equal(type == ObjectType.skin, preview.imgStarSkin.gameObject.activeSelf);
        }
        // The images keep the sprites of the last setups even while hidden: rare2 from the
        // material, rare1 from the skin.
        Assert.Equal(("rare2", "rare2", "rare1"), (preview.imgBgRareMaterial.sprite.name, preview.imgStar.sprite.name, preview.imgStarSkin.sprite.name));
    }
}
