/*
 * Fills one gun card from a purchase record. The weapon config found by buy_object_id supplies the
 * sprite key, the name and the base power.
 */
using UnityEngine;
using UnityEngine.UI;

public class PrefabObjectGun : MonoBehaviour {
    [SerializeField]
    private Text txtWeaponName;
    [SerializeField]
    private Image imgWeaponImage;
    [SerializeField]
    private Text txtPower;

    public void OnSetup(ConfigPurchaseRecord configPurchaseGun) {
        var configGun = ConfigManager.configWeapon.GetRecord(configPurchaseGun.buy_object_id);
        imgWeaponImage.sprite = SingletonMono<SystemUIControl>.instance.dicSpriteUI[configGun.prefabName];

        // For example, weaponPower 10, powerFoot 2 and powerFactor 1.5 give ceil(18) = 18.
        txtPower.text = ("POWER: " + Mathf.CeilToInt((configGun.weaponPower + ConfigManager.configDefault.powerFoot) * ConfigManager.configDefault.powerFactor));

        txtWeaponName.text = configGun.weaponName;

    }
}
