using System;

/// <summary>
/// Saved main quest progress.
/// </summary>
[Serializable]
public class PlayerMainQuestData
{
}

/// <summary>
/// Saved achievement progress.
/// </summary>
[Serializable]
public class PlayerAchievementData
{
}
