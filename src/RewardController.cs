/*
 * GetRewardData fills a RewardData from the config tables and SystemUIControl's sprite dictionary;
 * the two spawn methods share SpawnPrefabReward, which instantiates and starts the flight, and
 * differ only in filling the ItemRewardEvent through its Setup or by setting its image and text
 * directly.
 */
using DG.Tweening;
using UnityEngine;

/// <summary>
/// Builds reward data from config and plays the reward effect: an instance of goPrefabReward (with
/// an ItemRewardEvent) that rises distanceFly over timeFly seconds, then is destroyed.
/// </summary>
public class RewardController : SingletonMono<RewardController>
{
    public GameObject goPrefabReward;
    public float distanceFly = 200f;
    public float timeFly = 1f;

    /// <summary>
    /// The amount is picked between amountMin and amountMax, both included; the sprite is the
    /// record's image. A gun part shows its weapon's part sprite.
    /// </summary>
    public RewardData GetRewardData(ObjectType objectType, int objectID, int amountMin, int amountMax)
    {
        RewardData rewardData = new RewardData();
        rewardData.objectType = objectType;
        rewardData.objectID = objectID;
        // Int Random.Range excludes its upper bound, hence the +1: min 3 and max 3 call Range(3,
        // 4) and always give 3.
        rewardData.amountReward = Random.Range(amountMin, amountMax + 1);
        string imageName = null;
        switch (objectType)
        {
            case ObjectType.gun:
                // A gun's sprite is looked up by its prefabName, so that name must also be a
                // sprite name in spriteUIArray.
                imageName = ConfigManager.configWeapon.GetRecord(objectID).prefabName;
                break;
            case ObjectType.gun_part:
                imageName = ConfigManager.configWeapon.GetRecord(objectID).spriteGunPartName;
                break;
            case ObjectType.item:
                imageName = ConfigManager.configItem.GetRecord(objectID).image_name;
                break;
            case ObjectType.item_battle:
                imageName = ConfigManager.configItemBattle.GetRecord(objectID).image_name;
                break;
            case ObjectType.material:
                imageName = ConfigManager.configMaterial.GetRecord(objectID).image_name;
                break;
            case ObjectType.skin:
                imageName = ConfigManager.configSkin.GetRecord(objectID).image_name;
                break;
        }
        if (imageName != null)
        {
            // The indexer throws when no sprite has that name, and the dictionary is only filled
            // in SystemUIControl.Awake, so this must run after it.
            rewardData.spriteReward = SingletonMono<SystemUIControl>.instance.dicSpriteUI[imageName];
        }
        return rewardData;
    }

    public void SpawnPrefabRewardTheme(RewardData rewardData, Vector3 position, float scale)
    {
        SpawnPrefabReward(position, scale).Setup(rewardData);
    }

    public void SpawnPrefabRewardThemeEvent(Sprite sprite, int amount, Vector3 position, float scale)
    {
        ItemRewardEvent itemReward = SpawnPrefabReward(position, scale);
        itemReward.imgItem.sprite = sprite;
        itemReward.txtAmount.text = amount.ToString();
    }

    private ItemRewardEvent SpawnPrefabReward(Vector3 position, float scale)
    {
        GameObject go = Instantiate(goPrefabReward, transform);
        Transform trans = go.transform;
        trans.position = position;
        trans.localScale = Vector3.one * scale;
        float fly = 0;
        // Each step sets the world position from the saved start plus the tweened height, so
        // moving the parent mid-flight does not carry the reward; with the defaults it ends 200
        // units up after 1 second.
        DOTween.To(() => fly, x => {
            fly = x;
            trans.position = position + Vector3.up * x;
        }, distanceFly, timeFly).OnComplete(() => Destroy(go));
        return go.GetComponent<ItemRewardEvent>();
    }
}
