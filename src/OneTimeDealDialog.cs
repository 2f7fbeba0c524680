/*
 * Shows a one-time deal and sells it. Setup reads the deal and its purchase records, shows store
 * prices, sorts the records into guns and items, fills reusable cards and builds the reward list.
 * OnClickBuy buys through Purchaser. On success, a coroutine sends the reward list to
 * DataAPIManager, plays one reward effect per entry and closes the dialog. Setup must run first,
 * because the purchase id and the reward list come from it.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Purchasing;
using Newtonsoft.Json;

public class OneTimeDealDialog : BaseDialog {
    /// <summary>
    /// Pooled cards are reused on each Setup. The pool only grows, and spare cards stay hidden.
    /// </summary>
    private List<PrefabObjectItem> lstgoPrefabShowItem = new List<PrefabObjectItem>();
    private List<PrefabObjectGun> lstgoPrefabShowGun = new List<PrefabObjectGun>();

    private List<ConfigPurchaseRecord> listConfigPurchaseGun = new List<ConfigPurchaseRecord>();
    private List<ConfigPurchaseRecord> listConfigPurchaseItem = new List<ConfigPurchaseRecord>();
    /// <summary>
    /// Rewards granted after a successful purchase, gun rewards first and then item rewards, in the
    /// order the cards were filled.
    /// </summary>
    private List<RewardData> listRewardData = new List<RewardData>();

    private ConfigOneTimeDealScheduleRecord configOneTimeDealShedule;
    private ConfigOneTimeDealRecord configOneTimeDeal;
    private List<ConfigPurchaseRecord> lstConfigPurchase;

    /// <summary>
    /// Store metadata for the old and new price products, set only when a product id matches during
    /// Setup.
    /// </summary>
    private ProductMetadata pmOld;

    private ProductMetadata pmNew;

    [SerializeField]
    private Text txtOldPrices;

    [SerializeField]
    private Text txtNewPrices;

    [SerializeField] private RectTransform rectShowPrefabItem;
    [SerializeField] private RectTransform rectShowPrefabGun;

    [SerializeField] private GameObject goPrefabItem;
    [SerializeField] private GameObject goPrefabGun;
    private OneTimeDealDialogParam oneTimeDealparam;
    public override void Setup(DialogParam param) {
        // A null param keeps the parameter from the previous Setup, so the same deal is shown
        // again.
        if (param != null) {
            oneTimeDealparam = param as OneTimeDealDialogParam;
        }

        //data 
        listRewardData.Clear();
        listConfigPurchaseGun.Clear();
        listConfigPurchaseItem.Clear();

        configOneTimeDealShedule = oneTimeDealparam.data;
        configOneTimeDeal = ConfigManager.configOneTimeDeal.GetRecord(oneTimeDealparam.idOnTimeDeal);
        lstConfigPurchase = ConfigManager.configPurchase.GetListPurchaseID(configOneTimeDeal.purchase_id);

        //check price
        if (Purchaser.m_StoreController != null) {
            if (Purchaser.m_StoreController.products != null) {
                // Scans every store product and matches by id. If no product matches, the earlier
                // metadata and text stay in place.
                foreach (var product in Purchaser.m_StoreController.products.all) {
                    if (product.definition.id == configOneTimeDeal.old_price_id) {
                        pmOld = product.metadata;
                    }
                    if (product.definition.id == configOneTimeDeal.pay_dolla_id) {
                        pmNew = product.metadata;
                    }
                }
            }
            if (pmOld != null) {
                txtOldPrices.text = pmOld.localizedPriceString + "";
            }
            if (pmNew != null) {
                txtNewPrices.text = pmNew.localizedPriceString + "";
            }
        }
        else {
            // Without a store controller, the configured price ids are formatted and shown with a
            // "$" suffix instead of localized prices.
            txtOldPrices.text = (string.Format("{0:0.00}", configOneTimeDeal.old_price_id) + "$");
            txtNewPrices.text = (string.Format("{0:0.00}", configOneTimeDeal.pay_dolla_id) + "$");
        }

        // Any record whose type is not gun is treated as an item.
        foreach (var config in lstConfigPurchase) {
            if (config.buy_object_type == ObjectType.gun) {
                listConfigPurchaseGun.Add(config);
            }
            else {
                listConfigPurchaseItem.Add(config);
            }
        }

        // Guns are set up before items, so gun rewards come first in listRewardData and their
        // effects spawn first.
        SetupGun();
        SetupItem();

        base.Setup();
    }

    private void SetupGun() {
        // Hides every card, then makes only the missing ones. For example, with 3 pooled and 5
        // needed, 2 are instantiated; with 5 pooled and 2 needed, the last 3 stay hidden.
        lstgoPrefabShowGun.ForEach(x => x.gameObject.SetActive(false));
        if (lstgoPrefabShowGun.Count < listConfigPurchaseGun.Count) {
            var newCount = listConfigPurchaseGun.Count - lstgoPrefabShowGun.Count;
            for (int i = 0; i < newCount; i++) {
                GameObject goShowRewadPrefab = Instantiate(goPrefabGun, rectShowPrefabGun);
                PrefabObjectGun objectPrefab = goShowRewadPrefab.GetComponent<PrefabObjectGun>();
                lstgoPrefabShowGun.Add(objectPrefab);
            }
        }

        for (var i = 0; i < listConfigPurchaseGun.Count; i++) {
            // Each gun reward is requested with amount 1 and 1, whatever buy_num is set to.
            var rewardData = SingletonMono<RewardController>.instance.GetRewardData(listConfigPurchaseGun[i].buy_object_type, listConfigPurchaseGun[i].buy_object_id, 1, 1);
            listRewardData.Add(rewardData);

            lstgoPrefabShowGun[i].gameObject.SetActive(true);
            lstgoPrefabShowGun[i].OnSetup(listConfigPurchaseGun[i]);
        }
    }

    private void SetupItem() {
        lstgoPrefabShowItem.ForEach(x => x.gameObject.SetActive(false));

        if (lstgoPrefabShowItem.Count < listConfigPurchaseItem.Count) {
            var newCount = listConfigPurchaseItem.Count - lstgoPrefabShowItem.Count;
            for (int i = 0; i < newCount; i++) {
                GameObject goShowRewadPrefab = Instantiate(goPrefabItem, rectShowPrefabItem);
                PrefabObjectItem objectPrefab = goShowRewadPrefab.GetComponent<PrefabObjectItem>();
                lstgoPrefabShowItem.Add(objectPrefab);
            }
        }

        for (var i = 0; i < listConfigPurchaseItem.Count; i++) {
            // Items pass buy_num as both amounts, so the reward matches the number shown on the
            // card.
            var rewardData = SingletonMono<RewardController>.instance.GetRewardData(listConfigPurchaseItem[i].buy_object_type, listConfigPurchaseItem[i].buy_object_id, listConfigPurchaseItem[i].buy_num, listConfigPurchaseItem[i].buy_num);
            listRewardData.Add(rewardData);

            lstgoPrefabShowItem[i].gameObject.SetActive(true);
            lstgoPrefabShowItem[i].OnSetup(listConfigPurchaseItem[i]);
        }
    }

    public void OnClickBuy() {
        SingletonMono<SystemUIControl>.instance.ToggleLoadingImage(true);
        // CallBackBuy receives the purchase result after the store finishes.
        Purchaser.instance.BuyConsumable(configOneTimeDeal.pay_dolla_id, CallBackBuy);
    }

    private void CallBackBuy(bool _isSucceed) {
        SingletonMono<SystemUIControl>.instance.ToggleLoadingImage(false);
        // On failure the loading image is already off and the dialog stays open.
        if (_isSucceed) {
            StartCoroutine("DelayCollectReward");
        }
    }

    private IEnumerator DelayCollectReward() {
        SingletonMono<SystemUIControl>.instance.ToggleLoadingImage(true);
        // The loading image is cleared only when the server reports success. The spawn loop below
        // starts without waiting for this callback.
        SingletonMono<DataAPIManager>.instance.CollectRewardObjectData(listRewardData, (bool isOk) => {
            if (isOk) {
                SingletonMono<SystemUIControl>.instance.ToggleLoadingImage(false);
            }
        });

        for (var i = 0; i < listRewardData.Count; i++) {
            // Each reward effect starts at the dialog's position, 0.1 s apart. With 4 rewards, the
            // dialog hides about 0.4 s later.
            SingletonMono<RewardController>.instance.SpawnPrefabRewardTheme(listRewardData[i], gameObject.GetComponent<RectTransform>().position, 0.5f);
            yield return new WaitForSeconds(.1f);
        }

        OnClickHideDialog();
    }

    public void OnClickHideDialog() {
        SingletonMono<DialogManager>.instance.HideDialog(DialogIndex.OneTimeDealDialog, null);
    }

    public override void OnBackAndroid() {
        base.OnBackAndroid();

        // Back on Android closes the dialog the same way as its close button.
        OnClickHideDialog();
    }
}
