/*
 * Decides at startup whether a server-configured event is running, keeps the player's saved event
 * data in step with it, and passes gameplay data on to the active event. Start resets saved
 * progress when the configured start time differs from the saved one, or clears it when no event
 * runs. It then spawns the event's prefab, calls its SetupEvent and subscribes its DataProgress to
 * OnDataCollect. After that, CollectData forwards each payload to those subscribers, and
 * isInitEventCompleted tells other code this wiring is done.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System;
public class EventLogManager : SingletonMono<EventLogManager>
{
    private static Action<bool> cdt;

    /// <summary>
    /// Events spawned by Start; at most one is added.
    /// </summary>
    List<EventObject> currentEvents = new List<EventObject>();
    public bool isInitEventCompleted;
   

    /// <summary>
    /// / register tiến trình
    /// </summary>
    public event Action<DataEventCollect> OnDataCollect;
    /// <summary>
    /// Waits for boot data and a player level above zero, so nothing runs for a fresh profile at
    /// level 0.
    /// </summary>
    IEnumerator Start()
    {
        yield return new WaitUntil(() => BootLoaderManager.instance.isInitDataCompleted);
        yield return new WaitUntil(() => DataAPIManager.instance.GetPlayerInfo().currentUserLevel > 0);
        if (CheckHaveEvent())
        {
            // A differing start time means a new event, so all collect and progress records from
            // the previous one are replaced with empty dictionaries.
            if(DataAPIManager.instance.GetPlayerEventData().timeStartEvent != ConfigManager.configServerEvent.time_start)
            {
                PlayerEventData playerEventData = new PlayerEventData
                {
                    timeStartEvent = ConfigManager.configServerEvent.time_start,
                    dicCollectEventData = new Dictionary<string, CollectEventData>(),
                    dicProgressEventData = new Dictionary<string, ProgressEventData>()
                };
                SystemUIControl.instance.ToggleLoadingImage(true);
                DataAPIManager.instance.UpdatePlayerEventData(playerEventData, isOk => {
                    if (isOk)
                    {
                        SystemUIControl.instance.ToggleLoadingImage(false);
                    }
                });
            }
            // The prefab path is built from the event type's enum name; for example, type Collect
            // loads EventPrefab/EventCollect, whose root must carry an EventObject subclass.
            var gameObject = Instantiate(Resources.Load("EventPrefab/Event"+ ConfigManager.configServerEvent.event_type, typeof(GameObject)), transform) as GameObject;
            currentEvents.Add(gameObject.GetComponent<EventObject>());
        }
        else
        {
            // Saved data is wiped only if a start time is stored, so a profile that is already
            // cleared is not written again.
            if(!string.IsNullOrEmpty(DataAPIManager.instance.GetPlayerEventData().timeStartEvent))
            OnClearEventData();
        }

        foreach(var item in currentEvents)
        {
            item.SetupEvent();
            // Subscribing after SetupEvent means payloads only reach an event once its config has
            // been loaded.
            OnDataCollect += item.DataProgress;
        }
        isInitEventCompleted = true;
    }

    /// <summary>
    /// Payloads sent before Start finishes have no subscriber and are dropped.
    /// </summary>
    public void CollectData(DataEventCollect data)
    {
        if (OnDataCollect != null)
            OnDataCollect(data);
    }

    public void OnClearEventData()
    {
        // An empty start time marks saved data as belonging to no event, which Start checks before
        // clearing again.
        PlayerEventData playerEventData = new PlayerEventData
        {
            timeStartEvent = string.Empty,
            dicCollectEventData = new Dictionary<string, CollectEventData>(),
            dicProgressEventData = new Dictionary<string, ProgressEventData>()
        };
        SystemUIControl.instance.ToggleLoadingImage(true);
        DataAPIManager.instance.UpdatePlayerEventData(playerEventData, isOk => {
            if (isOk)
            {
                SystemUIControl.instance.ToggleLoadingImage(false);
            }
        });
    }

    public bool CheckHaveEvent()
    {
        bool result = false;
        // True while an event type is set and its end time lies ahead of the game clock. The start
        // time is not checked here, so an upcoming event already counts. DateTime.Parse throws if
        // time_end is not a date.
        if (ConfigManager.configServerEvent.event_type != TypeEvent.None &&
            DateTime.Parse(ConfigManager.configServerEvent.time_end) > GameTimestampManager.instance.GetCurrentTime())
        {
            result = true;
        }
        return result;
    }

    public bool CheckWaitingTimeStartEvent()
    {
        bool result = false;
        // True when an event is configured but has not started yet; EventCollect uses this to
        // ignore payloads until then.
        if (ConfigManager.configServerEvent.event_type != TypeEvent.None &&
            DateTime.Parse(ConfigManager.configServerEvent.time_start) > GameTimestampManager.instance.GetCurrentTime())
        {
            result = true;
        }
        return result;
    }
}
