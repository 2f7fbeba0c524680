/*
 * Two holders of the same event fields, a plain class and a ScriptableObject asset; start and end
 * times stay unparsed strings.
 */
using UnityEngine;

public class ConfigServerEventData
{
    public TypeEvent event_type;
    public int event_id;
    public string time_start;
    public string time_end;
}

[System.Serializable]
public class ConfigServerEvent : ScriptableObject
{
    public TypeEvent event_type;
    public int event_id;
    public string time_start;
    public string time_end;
}
