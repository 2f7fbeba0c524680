/// <summary>
/// Kind of object a reward, purchase or inventory entry refers to.
/// </summary>
public enum ObjectType
{
    gun,
    gun_part,
    item,
    item_battle,
    material,
    skin
}

public enum ItemType
{
    cash
}

public enum WeaponType
{
}

public enum ChestType
{
}

public enum RandomType
{
}

public enum EnemyTypeEnum
{
    Soldier,
    Transporter,
    Boss
}

public enum TypePointAttackAction
{
}

public enum FreeFightType
{
}

public enum BossType
{
    BossLaser
}

public enum SkinPropertyType
{
    headshot_cash
}

public enum PriorityAttack
{
    Hight
}

public enum TypeSoldierMove
{
    WALK
}

public enum CampaignRewardType
{
    Free
}

public enum TypeContainInShop
{
}

/// <summary>
/// The running server event; its name picks the prefab EventPrefab/Event&lt;name&gt;.
/// </summary>
public enum TypeEvent
{
    None,
    Progress,
    Collect
}

public enum ViewIndex
{
    HomeView,
    WeaponView,
    GachaView,
    ShopView,
    AchievementView,
    QuestView,
    OfflineView,
    ProgressEventView,
    CollectEventView
}

public enum DialogIndex
{
    DailyLoginDialog,
    OneTimeDealDialog,
    QuitDialog,
    WinDialog,
    LoseDialog
}

public enum QuestType
{
}

public enum QuestState
{
}

public enum QuestActionType
{
    KillEnemy,
    GetItem
}

public enum QuestTriggerType
{
}
