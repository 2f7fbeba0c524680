/*
 * Fills one entry in a chest's possible-rewards list from the config record for its object type.
 */
using UnityEngine;
using UnityEngine.UI;
public class PrefabPossibleReward : MonoBehaviour
{
    public Image imgItem;
    public Text txtAmount;
    public Image imgStar;
    public Image imgBgRareMaterial;
    public Image imgStarSkin;

    /// <summary>
    /// All optional parts start hidden. Each branch then shows the amount and sets the sprite, and
    /// materials and skins also show their rarity decorations. Object types not listed here, such
    /// as gun parts, leave everything hidden and keep the previous sprite. The chest record is read
    /// only for the cash check.
    /// </summary>
    public void Setup(int idChest, ObjectType objectType, int objectID, int amount)
    {
        ConfigChestRecord configChestRecord = ConfigManager.configChest.GetRecord(idChest);
        txtAmount.gameObject.SetActive(false);
        imgBgRareMaterial.gameObject.SetActive(false);
        imgStar.gameObject.SetActive(false);
        imgStarSkin.gameObject.SetActive(false);
        switch(objectType)
        {
            case ObjectType.item:
                ConfigItemRecord item=ConfigManager.configItem.GetRecord(objectID);
                // Amounts above 1 get a plus sign, so 3 shows as "+3", while 1 shows as "1".
                if(amount>1)
                {
                    txtAmount.text = "+"+amount.ToString();
                }
                else
                {
                    txtAmount.text = amount.ToString();
                }
                txtAmount.gameObject.SetActive(true);
                imgItem.sprite=SingletonMono<SystemUIControl>.instance.dicSpriteUI[item.image_name];
                // Cash items in a chest without watch_ad use a fixed cash pack sprite instead of
                // the item's own image.
                if(item.item_type==ItemType.cash&&!configChestRecord.watch_ad)
                {
                    imgItem.sprite=SingletonMono<SystemUIControl>.instance.dicSpriteUI["image_cash_pack_3"];
                }
                break;
            case ObjectType.item_battle:
                ConfigItemBattleRecord item_battle=ConfigManager.configItemBattle.GetRecord(objectID);
                if(amount>1)
                {
                    txtAmount.text = "+"+amount.ToString();
                }
                else
                {
                    txtAmount.text = amount.ToString();
                }
                txtAmount.gameObject.SetActive(true);
                imgItem.sprite=SingletonMono<SystemUIControl>.instance.dicSpriteUI[item_battle.image_name];
                break;
            case ObjectType.material:
                ConfigMaterialRecord itemMaterial=ConfigManager.configMaterial.GetRecord(objectID);
                if(amount>1)
                {
                    txtAmount.text = "+"+amount.ToString();
                }
                else
                {
                    txtAmount.text = amount.ToString();
                }
                txtAmount.gameObject.SetActive(true);
                imgItem.sprite=SingletonMono<SystemUIControl>.instance.dicSpriteUI[itemMaterial.image_name];
                imgBgRareMaterial.gameObject.SetActive(true);
                imgStar.gameObject.SetActive(true);
                // The rarity decides how the material background and star are drawn.
                SingletonMono<SystemUIControl>.instance.SetBgRareMaterial(imgBgRareMaterial, imgStar, itemMaterial.rare);
                break;
            case ObjectType.skin:
                ConfigSkinRecord itemSkin=ConfigManager.configSkin.GetRecord(objectID);
                if(amount>1)
                {
                    txtAmount.text = "+"+amount.ToString();
                }
                else
                {
                    txtAmount.text = amount.ToString();
                }
                txtAmount.gameObject.SetActive(true);
                imgItem.sprite=SingletonMono<SystemUIControl>.instance.dicSpriteUI[itemSkin.image_name];
                imgStarSkin.gameObject.SetActive(true);
                // The skin's rarity decides how its star is drawn.
                SingletonMono<SystemUIControl>.instance.SetRareSkin(imgStarSkin,itemSkin.rare);
                break;
        }
    }
}
