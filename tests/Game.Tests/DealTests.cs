using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.UI;
using Xunit;

public class DealTests : IDisposable
{
    // A new player owns gun 1. Deal 1 sells gun 1, deal 2 gun 2 and 3 grenades, deal 3 no gun.
    static readonly Dictionary<string, string> Data = new Dictionary<string, string>
    {
        ["DataTable/ConfigOneTimeDealSchedule"] = "{'records':[{'id':1,'mission_unlock':1,'one_time_deal_list':'1;2;3'},{'id':2,'mission_unlock':5,'one_time_deal_list':'1;3'},{'id':3,'mission_unlock':9,'one_time_deal_list':''}]}",
        ["DataTable/ConfigOneTimeDeal"] = "{'records':[{'id':1,'purchase_id':10},{'id':2,'purchase_id':20,'old_price_id':'9.99','pay_dolla_id':'4.99'},{'id':3,'purchase_id':30}]}",
        ["DataTable/ConfigPurchase"] = "{'records':[{'id':1,'purchase_id':10,'buy_object_type':'gun','buy_object_id':1,'buy_num':1},{'id':2,'purchase_id':20,'buy_object_type':'gun','buy_object_id':2,'buy_num':1},"
            + "{'id':3,'purchase_id':20,'buy_object_type':'item_battle','buy_object_id':1,'buy_num':3},{'id':4,'purchase_id':30,'buy_object_type':'item_battle','buy_object_id':1,'buy_num':1}]}",
        ["DataTable/ConfigWeapon"] = "{'records':[{'id':1,'weaponName':'Pistol','prefabName':'gun1'},{'id':2,'weaponName':'Rifle','prefabName':'gun2','weaponPower':10}]}",
        ["DataTable/ConfigItemBattle"] = "{'records':[{'id':1,'item_name':'Grenade','image_name':'gren'}]}",
        ["DataTable/ConfigDefault"] = "{'lstTip':'','powerFactor':1.5,'powerFoot':2,'timeBetweenMultipleKill':5}",
        ["DataTable/ConfigDefaultNewUser"] = "{'listItemDefault':[{'objectType':'gun','id':1,'amount':1}]}",
    };

    /// <summary>A store that pays for every purchase, answering as the billing service does.</summary>
    class PayingStore : IStoreController
    {
        public ProductCollection products { get; } = new ProductCollection(new[] { new Product("4.99", "US$4.99"), new Product("9.99", "US$9.99") });
        public void InitiatePurchase(Product product) { Purchaser.instance.ProcessPurchase(new PurchaseEventArgs(product)); }
    }

    public DealTests() { Purchaser.m_StoreController = null; }

    public void Dispose() { Purchaser.m_StoreController = null; }

    /// <summary>Boots the menu; HomeView's daily shop check offers the deal.</summary>
    static MenuScene Boot(IStoreController store = null)
    {
        TestScene.Fresh(Data);
        MenuScene scene = new MenuScene("gun1", "gun2", "gren");
        if (store != null)
        {
            ((IStoreListener)Purchaser.instance).OnInitialized(store, null);
        }
        Assert.True(Engine.RunUntil(() => scene.oneTimeDeal.isActive, 3600));
        return scene;
    }

    static T Get<T>(object o, string field)
    {
        return (T)o.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(o);
    }

    static string Text(object o, string field) { return Get<Text>(o, field).text; }

    [Fact]
    public void ScheduleTakesTheLatestUnlockAndADealWithAGunNotOwned()
    {
        Boot();
        ConfigOneTimeDealSchedule schedule = ConfigManager.configOneTimeDealSchedule;
        Assert.Null(schedule.GetOneTimeDeal(0));
        Assert.Equal(new[] { 1, 1, 2, 3, 3 }, new[] { 1, 4, 7, 9, 100 }.Select(m => schedule.GetOneTimeDeal(m).id));
        // Deal 1's gun is owned and deal 3 has none: only deal 2 is offered; else -1.
        Assert.Equal(new[] { 2, -1, -1 }, schedule.records.Select(x => x.GetIdOneTimeDeal()));
    }

    [Fact]
    public void DailyShopOffersTheDealAndAFailedBuyLeavesItOpen()
    {
        MenuScene scene = Boot();
        OneTimeDealDialog dialog = scene.oneTimeDeal;
        PrefabObjectGun gun = dialog.GetComponentInChildren<PrefabObjectGun>();
        PrefabObjectItem item = dialog.GetComponentInChildren<PrefabObjectItem>();
        Assert.Equal(new[] { "Rifle", "gun2", "POWER: 18", "gren", "3", "9.99$", "4.99$" }, new[] { Text(gun, "txtWeaponName"),
            Get<Image>(gun, "imgWeaponImage").sprite.name, Text(gun, "txtPower"), Get<Image>(item, "imgItem").sprite.name,
            Text(item, "txtAmount"), Text(dialog, "txtOldPrices"), Text(dialog, "txtNewPrices") });
        Assert.Equal((1, 1), (Get<RectTransform>(dialog, "rectShowPrefabGun").childCount, Get<RectTransform>(dialog, "rectShowPrefabItem").childCount));

        dialog.OnClickBuy();
        Engine.RunFrames(60);
        Assert.True(dialog.isActive && dialog.gameObject.activeSelf);
        Assert.False(scene.systemUI.goLoadingImage.activeSelf);
        Assert.False(scene.dataAPI.GetWeaponAvailableData().ContainsKey(DataKeyUtilites.ToKey(2)));
    }

    [Fact]
    public void APaidBuyCollectsTheRewardsAndClosesTheDialog()
    {
        MenuScene scene = Boot(new PayingStore());
        OneTimeDealDialog dialog = scene.oneTimeDeal;
        Assert.Equal(("US$9.99", "US$4.99"), (Text(dialog, "txtOldPrices"), Text(dialog, "txtNewPrices")));

        dialog.OnClickBuy();
        Assert.True(Engine.RunUntil(() => !dialog.gameObject.activeSelf, 600));
        Assert.False(scene.systemUI.goLoadingImage.activeSelf);
        Assert.True(scene.dataAPI.GetWeaponAvailableData().ContainsKey(DataKeyUtilites.ToKey(2)));
        ObjectData grenades = scene.dataAPI.GetPlayerInfo().listObjectData.Find(x => x.objectType == ObjectType.item_battle);
        Assert.Equal(3, grenades.amount);
        Assert.Equal(-1, ConfigManager.configOneTimeDealSchedule.GetOneTimeDeal(1).GetIdOneTimeDeal());
    }
}
