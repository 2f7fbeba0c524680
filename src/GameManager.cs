using UnityEngine;

/// <summary>
/// The match the mission scene plays, set by the host before the scene starts.
/// </summary>
[System.Serializable]
public class MatchData
{
    public int idCampaign;
    public int idBattle;
    public int idMissionDetail;
}

/// <summary>
/// Starts the mission of currentMatchData once the scene's objects are awake.
/// </summary>
public class GameManager : SingletonMono<GameManager>
{
    public MatchData currentMatchData = new MatchData();

    private void Start()
    {
        MissionManager.instance.SetupMisison(currentMatchData.idBattle, currentMatchData.idMissionDetail);
        MissionManager.instance.StartMission();
    }
}
