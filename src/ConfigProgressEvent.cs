/*
 * Progress event config rows, linking an event to a mission with its texts and image, and a table
 * that looks rows up by event.
 */
using UnityEngine;

[System.Serializable]
public class ConfigProgressEventRecord
{

    public int id;
    public string event_name;
    public string description_event;
    public string description_arena;
    public int event_id;
    public int mission_id;

    public string event_image;

}
public class ConfigProgressEvent : BNDataTable<ConfigProgressEventRecord>
{
	public ConfigProgressEvent() : base() { }
	public  ConfigProgressEventRecord GetConfigProgessEvent(int event_id_)
	{
		// Matches event_id rather than the row id. It returns the first match, or null if there is
		// none.
		return records.Find(x => x.event_id == event_id_);
	}

}
