/*
 * Shows one mission entry of a progress event: its image, an optional name and a complete mark
 * from saved progress data. A click passes the mission and its index back to the owning
 * ProgressEventView, so Setup must run first.
 */
using DG.Tweening;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class MissionInfoEvent : MonoBehaviour
{
    [SerializeField] private Image imgMissionInfo;
     [SerializeField] private GameObject goComplete;
     [SerializeField] private Text txtMissionName;
     [SerializeField]private GameObject goMissionName;
      private ConfigProgressEventMissionRecord configProgressEventMission;
     private ProgressEventView progressEventView;
     private int indexMissionInfo;

     
     public void Setup(ConfigProgressEventMissionRecord configProgressEventMission, int indexMission, ProgressEventView progressEventView)
     {
         this.configProgressEventMission = configProgressEventMission;
         indexMissionInfo = indexMission;
         this.progressEventView = progressEventView;
         goComplete.SetActive(false);
         // An empty or null mission name hides the whole name holder instead of showing blank
         // text.
         if (string.IsNullOrEmpty(configProgressEventMission.mission_name))
         {
             goMissionName.SetActive(false);
         }
         else
         {
             goMissionName.SetActive(true);
         }
         imgMissionInfo.sprite = SingletonMono<SystemUIControl>.instance.dicSpriteUI[configProgressEventMission.mission_image];
         txtMissionName.text = configProgressEventMission.mission_name;
         Dictionary<string, ProgressEventData> dicProgressEventData = SingletonMono<DataAPIManager>.instance.GetProgressEventData();
         // The mark appears only if saved data exists for this mission id and is flagged done;
         // missing data leaves it hidden.
         if(dicProgressEventData.ContainsKey(DataKeyUtilites.ToKey(configProgressEventMission.id))&&dicProgressEventData[DataKeyUtilites.ToKey(configProgressEventMission.id)].isDone)
         {
             goComplete.SetActive(true);
         }
     }
     

     public void OnClickMissionInfo()
     {
         // The index stored in Setup is passed back so the view knows which entry was chosen.
         progressEventView.OnSelectMissionInfo(configProgressEventMission,indexMissionInfo);
     }
}
