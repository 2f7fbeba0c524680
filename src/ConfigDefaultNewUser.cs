using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// What a new player starts with; the remote config may replace it.
/// </summary>
public class ConfigDefaultNewUser : ScriptableObject
{
    public List<ObjectData> listItemDefault;
    public string versionGame;
}

/// <summary>
/// The remote copy of ConfigDefaultNewUser.
/// </summary>
[Serializable]
public class ConfigDefaultNewUserData
{
    public List<ObjectData> listItemDefault;
    public string versionGame;
}
