/*
 * Fills one item card. The item config for buy_object_id supplies the sprite key, and the amount
 * comes from the record's buy_num.
 */
using UnityEngine;
using UnityEngine.UI;

public class PrefabObjectItem : MonoBehaviour {
    [SerializeField]
    private Image imgItem;
    [SerializeField]
    private Text txtAmount;

    public void OnSetup(ConfigPurchaseRecord configPurchase) {
        var configItem = ConfigManager.configItemBattle.GetRecord(configPurchase.buy_object_id);
        imgItem.sprite = SingletonMono<SystemUIControl>.instance.dicSpriteUI[configItem.image_name];

        txtAmount.text = configPurchase.buy_num.ToString();
    }
}
