/*
 * Fills one reward card for an opened chest and fades it in. SetInfoReward first resets the card
 * to a hidden, plain state, then picks texts, sprite and rarity decorations from the config table
 * that matches the reward's object type. For battle items it also reports a GetItem quest action,
 * and for materials it may raise a notify badge. It ends by calling ScaleItem, which fades the
 * card's CanvasGroup from 0 to 1.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class GachaViewPrefabItemRewarded : MonoBehaviour
{
    [SerializeField]
    private Text txtRewardAmount;
    [SerializeField]
    private Text txtRewardName;
    [SerializeField]
    private Text txtRewardDescription;
    [SerializeField]
    private Image imgNumberStar;
    [SerializeField]
    private Image imgItemReward;
    [SerializeField]
    private Image imgStarSkin;
    [SerializeField]
    private Image imgBgMaterial;
    [SerializeField]
    private GameObject goNotify;
    private CanvasGroup canvasGroup;

    public void SetInfoReward(RewardData currentRewardData, OpenChestControl parent)
    {
        // The CanvasGroup is fetched on every call and its alpha set to 0 before anything else, so
        // the card stays invisible until ScaleItem fades it in.
        canvasGroup = GetComponent<CanvasGroup>();
        canvasGroup.alpha = 0;
        // Star, material background and notify badge are hidden here because a reused card may
        // still show them from an earlier reward; only the material and skin branches turn them
        // back on.
        imgStarSkin.gameObject.SetActive(false);
        imgBgMaterial.gameObject.SetActive(false);
        imgNumberStar.gameObject.SetActive(false);
        goNotify.SetActive(false);
        // An amount of 5 is shown as "x5".
        txtRewardAmount.text = "x" + currentRewardData.amountReward;
        switch (currentRewardData.objectType)
        {
            case ObjectType.gun_part:
                // Gun parts set only the name, so the description and sprite keep whatever this
                // card held before.
                txtRewardName.text = "Gun Part";
                break;
            case ObjectType.item:
                ConfigItemRecord configItemData = ConfigManager.configItem.GetRecord(currentRewardData.objectID);
                txtRewardName.text = configItemData.item_name;
                txtRewardDescription.text = configItemData.description;
                imgItemReward.sprite = SingletonMono<SystemUIControl>.instance.dicSpriteUI[configItemData.image_name];
                break;
            case ObjectType.item_battle:
				ConfigItemBattleRecord configItemBattleData = ConfigManager.configItemBattle.GetRecord(currentRewardData.objectID);
				txtRewardName.text = configItemBattleData.item_name;
				txtRewardDescription.text = configItemBattleData.description;
				imgItemReward.sprite = SingletonMono<SystemUIControl>.instance.dicSpriteUI[configItemBattleData.image_name];
                // A GetItem quest action is logged each time a battle item card is filled,
                // carrying the battle item's config id.
                QuestActionGetItemData itemData = new QuestActionGetItemData();
                itemData.questActionType =  QuestActionType.GetItem;
                itemData.idItem =  configItemBattleData.id;
                SingletonMono<QuestController>.instance.LogQuest(itemData);
                break;
            case ObjectType.material:
                ConfigMaterialRecord configMaterialData = ConfigManager.configMaterial.GetRecord(currentRewardData.objectID);
                txtRewardName.text = configMaterialData.material_name;
                txtRewardDescription.text = configMaterialData.description;
                imgItemReward.sprite = SingletonMono<SystemUIControl>.instance.dicSpriteUI[configMaterialData.image_name];
                imgBgMaterial.gameObject.SetActive(true);
                imgNumberStar.gameObject.SetActive(true);
                SingletonMono<SystemUIControl>.instance.SetBgRareMaterial(imgBgMaterial, imgNumberStar, configMaterialData.rare);
                // The badge needs a gacha view parameter, a weapon record for its idWeapon, a
                // matching weapon type and a material type whose int value equals idMaterialType;
                // if any check fails, the badge stays hidden.
                if (parent.gachaView.gachaViewParam != null)
                {
                    ConfigWeaponRecord configWeaponData = ConfigManager.configWeapon.GetRecord(parent.gachaView.gachaViewParam.idWeapon);
                    if (configWeaponData != null)
                        if (configMaterialData.weaponType == configWeaponData.weaponType && (int)configMaterialData.materialType == parent.gachaView.gachaViewParam.idMaterialType)
                        {
                            goNotify.SetActive(true);
                        }
                }

                break;
            case ObjectType.skin:

                ConfigSkinRecord configSkinData = ConfigManager.configSkin.GetRecord(currentRewardData.objectID);
                txtRewardName.text = configSkinData.skin_name;
                txtRewardDescription.text = configSkinData.description;
                imgItemReward.sprite = SingletonMono<SystemUIControl>.instance.dicSpriteUI[configSkinData.image_name];
                imgStarSkin.gameObject.SetActive(true);
                SingletonMono<SystemUIControl>.instance.SetRareSkin(imgStarSkin, configSkinData.rare);
                break;
        }
        ScaleItem();
    }
    public void ScaleItem()
    {
        // The fade takes 0.25 seconds and runs on DOTween, so the card becomes visible after
        // SetInfoReward returns.
        canvasGroup.DOFade(1, 0.25f);
    }
}
