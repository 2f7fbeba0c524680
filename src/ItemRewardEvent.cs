/*
 * Displays one reward icon with its sprite and amount, adding rarity visuals for materials and
 * skins.
 */
using UnityEngine;
using UnityEngine.UI;

public class ItemRewardEvent : MonoBehaviour
{
    public Image imgItem;
    public Text txtAmount;
    public Image imgStar, imgBgMaterial,imgItemWeapon;

    /// <summary>
    /// The prefab's original width, cached once so each Setup can restore it before any widening.
    /// </summary>
    private float width;
    private bool isSetWidth;
    private RectTransform rt;
    
    public void Setup(RewardData rewardData)
    {
        if(!isSetWidth)
        {
            rt = gameObject.GetComponent<RectTransform>();
            width = rt.sizeDelta.x;
            isSetWidth = true;
        }
        // Restoring the width first keeps a reused icon from staying wide: a 100-wide icon becomes
        // 200 for a skin and returns to 100 for the next reward.
        rt.sizeDelta = new Vector2(width, rt.sizeDelta.y);
        imgStar.gameObject.SetActive(false);
        imgBgMaterial.gameObject.SetActive(false);
        // Materials show both star and rarity background; skins show only the star and get double
        // width.
        if (rewardData.objectType == ObjectType.material)
        {
            imgStar.gameObject.SetActive(true);
            imgBgMaterial.gameObject.SetActive(true);
            ConfigMaterialRecord configMaterialRecord = ConfigManager.configMaterial.GetRecord(rewardData.objectID);
            SingletonMono<SystemUIControl>.instance.SetBgRareMaterial(imgBgMaterial,imgStar,configMaterialRecord.rare);
        }
        if(rewardData.objectType==ObjectType.skin)
        {
            rt.sizeDelta = new Vector2(width * 2, rt.sizeDelta.y);
            imgStar.gameObject.SetActive(true);
            ConfigSkinRecord configSkinRecord = ConfigManager.configSkin.GetRecord(rewardData.objectID);
            SingletonMono<SystemUIControl>.instance.SetRareSkin(imgStar,configSkinRecord.rare);
        }
        imgItem.sprite = rewardData.spriteReward;
        txtAmount.text = rewardData.amountReward.ToString();
    }
}
