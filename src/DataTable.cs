/*
 * Declares empty ScriptableObject subclasses inside the DataTable namespace; each is a separate
 * type with no fields or methods, so code elsewhere must write DataTable.ConfigBattle or add a
 * using directive to name them.
 */
using UnityEngine;

// Tables that ConfigManager loads and nothing else reads.
namespace DataTable
{
    /// <summary>
    /// As a ScriptableObject it is made with ScriptableObject.CreateInstance or loaded as an asset;
    /// Unity expects one of those rather than new.
    /// </summary>
    public class ConfigBattle : ScriptableObject { }
    public class ConfigPointFreeMode : ScriptableObject { }
    public class ConfigWeaponUnlockLevel : ScriptableObject { }
    public class ConfigTransportLevel : ScriptableObject { }
    public class ConfigTransportPath : ScriptableObject { }
    public class ConfigDailyLoginBigReward : ScriptableObject { }
    public class ConfigMissionCoop : ScriptableObject { }
    public class ConfigMissionCoopLoop : ScriptableObject { }
    public class ConfigPvP : ScriptableObject { }
    public class ConfigExplosive : ScriptableObject { }
    public class ConfigAchievement : ScriptableObject { }
    public class ConfigMainQuest : ScriptableObject { }
    public class ConfigQuestFreeGoldByAD : ScriptableObject { }
    public class ConfigQuestGetItem : ScriptableObject { }
    public class ConfigQuestInviteFriend : ScriptableObject { }
    public class ConfigQuestPlayPvPWithFriend : ScriptableObject { }
    public class ConfigQuestPlayCoopWithFriend : ScriptableObject { }
    public class ConfigQuestUnlockUserLevel : ScriptableObject { }
    public class ConfigQuestUpgradeGun : ScriptableObject { }
    public class ConfigQuestHeadshot : ScriptableObject { }
    public class ConfigQuestCampaign : ScriptableObject { }
    public class ConfigMainQuestReward : ScriptableObject { }
    public class ConfigDailyQuestReward : ScriptableObject { }
    public class ConfigWeaponOpposition : ScriptableObject { }
    public class ConfigChestSlot : ScriptableObject { }
    public class ConfigChestGroupReward : ScriptableObject { }
    public class ConfigRandomNormal : ScriptableObject { }
    public class ConfigRandomByUserLV : ScriptableObject { }
    /// <summary>
    /// A separate type from ConfigRandomByUserLV; no member links the two.
    /// </summary>
    public class ConfigRandomByUserLVColl : ScriptableObject { }
    public class ConfigTutorial : ScriptableObject { }
    /// <summary>
    /// Shares a prefix with ConfigTutorial but neither inherits from nor references it; both derive
    /// straight from ScriptableObject.
    /// </summary>
    public class ConfigTutorialStep : ScriptableObject { }
}
