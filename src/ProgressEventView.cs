/*
 * Shows a progress event screen. Setup fills the event name, descriptions and image from the
 * config selected by the server event id. On its first call only, it also spawns one mission entry
 * per mission config and selects the first one. Selecting a mission moves the highlight, fills the
 * weapon slots and refreshes the reward items from a pool that grows but is never shrunk. The
 * Android back action pops the top bar's back list.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ProgressEventView : BaseView
{
    [SerializeField] private RectTransform rectImgSelected;
    [SerializeField] private Text txtEventName;
    [SerializeField] private Text txtDescriptionEvent;
    [SerializeField] private Text txtDayLeftEvent;
    [SerializeField] private Text txtDescriptionLevelEvent;
    [SerializeField] private Image imgEvent;
    [SerializeField] private GameObject itemRewardEvent;
    [SerializeField] private GameObject goMissionInfoEvent;
    [SerializeField] private RectTransform containerMissionInfoEvent;
    [SerializeField] private RectTransform containerItemRewardEvent;
    [SerializeField] private List<WeaponInfoEvent> listWeaponInfoEvent = new List<WeaponInfoEvent>();
    private List<ItemRewardEvent> listPrefabReward = new List<ItemRewardEvent>();
    /// <summary>
    /// Set once the mission entries are spawned, so later Setup calls refresh only the event texts
    /// and image and do not spawn the entries again.
    /// </summary>
    private bool isLoadMissionInfo;

    public override void Setup(ViewParam param)
    {
        base.Setup();
        ConfigProgressEventRecord config = ConfigManager.configProgressEvent.GetConfigProgessEvent(ConfigManager.configServerEvent.event_id);
        txtEventName.text = config.event_name;
        txtDescriptionEvent.text = config.description_event;
        txtDescriptionLevelEvent.text = config.description_arena;
        imgEvent.sprite = SingletonMono<SystemUIControl>.instance.dicSpriteUI[config.event_image];
        if (!isLoadMissionInfo)
        {
            List<ConfigProgressEventMissionRecord> listConfig = ConfigManager.configProgressEventMission.GetListConfigProgressEventMission(config.mission_id);
            // Starts at -1 and is incremented before use, so the entries get indices 0, 1, 2… in
            // spawn order, which OnSelectMissionInfo uses as child indices of the container.
            int index = -1;
            foreach (var item in listConfig)
            {
                index += 1;
                GameObject go = Instantiate(goMissionInfoEvent, containerMissionInfoEvent);
                MissionInfoEvent missionInfoEvent = go.GetComponent<MissionInfoEvent>();
                missionInfoEvent.Setup(item, index, this);
            }
            isLoadMissionInfo = true;
            // Assumes listConfig has at least one entry.
            OnSelectMissionInfo(listConfig[0], 0);
        }
    }

    public void OnSelectMissionInfo(ConfigProgressEventMissionRecord configProgressEventMission, int indexMission)
    {
        // Reparenting to the selected entry and zeroing the anchored position places the highlight
        // at that entry's anchor.
        rectImgSelected.SetParent(containerMissionInfoEvent.GetChild(indexMission));
        rectImgSelected.anchoredPosition = Vector3.zero;

        List<int> list_IdWeapon = new List<int>();
        // An empty gun_list falls back to the ids of the currently equipped weapons.
        if (string.IsNullOrEmpty(configProgressEventMission.gun_list))
        {
            foreach (WeaponData weaponData in SingletonMono<DataAPIManager>.instance.GetAllWeaponEquipped())
            {
                list_IdWeapon.Add(weaponData.id);
            }
        }
        else
        {
            list_IdWeapon = configProgressEventMission.GetListIdWeapon();
        }

        // Fills as many slots as there are weapon ids, so listWeaponInfoEvent needs at least that
        // many entries; any further slots keep their earlier setup.
        for (int i = 0; i < list_IdWeapon.Count; i++)
        {
            listWeaponInfoEvent[i].Setup(list_IdWeapon[i]);
        }

        LoadItemReward(configProgressEventMission.GetListRewardData());
    }

    private void LoadItemReward(List<RewardConfigData> listConfigRewardData)
    {
        // Every pooled item is hidden, and the pool grows only by the shortfall. For example, with
        // 2 pooled items and 5 rewards, 3 are created, then items 0–4 are shown and set up while
        // any extra items stay hidden.
        listPrefabReward.ForEach(ls => ls.gameObject.SetActive(false));
        if (listPrefabReward.Count < listConfigRewardData.Count)
        {
            int num = listConfigRewardData.Count - listPrefabReward.Count;
            for (int i = 0; i < num; i++)
            {
                GameObject go = Instantiate<GameObject>(itemRewardEvent, containerItemRewardEvent, false);
                ItemRewardEvent item = go.GetComponent<ItemRewardEvent>();
                listPrefabReward.Add(item);
            }
        }

        for (int i = 0; i < listConfigRewardData.Count; i++)
        {
            RewardConfigData configRewardData = listConfigRewardData[i];
            listPrefabReward[i].gameObject.SetActive(true);
            RewardData rewardData = SingletonMono<RewardController>.instance.GetRewardData(configRewardData.rewardObjectType, configRewardData.rewardObjectID, configRewardData.rewardAmount, configRewardData.rewardAmount);
            listPrefabReward[i].Setup(rewardData);
        }
    }


    public void OnClickPlay()
    {
    }

    public override void OnBackAndroid()
    {
        base.OnBackAndroid();
        // Back input does nothing until the tutorial is done.
        if (SingletonMono<TutorialManager>.instance.isDoneTutorial)
        {
            SingletonMono<SoundManager>.instance.ButtonSFX();
            List<ViewIndex> listViewToBack = SingletonMono<SystemUIControl>.instance.topBarControl.listViewToBack;
            // The last entry is the current view. With two or more entries, the second-to-last is
            // shown. With exactly one entry, it is removed without switching views.
            ViewIndex viewIndexToBack = listViewToBack[listViewToBack.Count - 1];
            if (listViewToBack.Count > 1)
            {
                SingletonMono<ViewManager>.instance.SwitchView(listViewToBack[listViewToBack.Count - 2]);
            }
            listViewToBack.Remove(viewIndexToBack);
        }
    }
}
