/// <summary>
/// A mission mode whose start and death handlers only call the base versions, which are empty.
/// </summary>
public class MissionZombieManager : MissionManager
{
    public override void StartMission()
    {
        base.StartMission();
    }

    public override void OnEnemyDie(object data)
    {
        base.OnEnemyDie(data);
    }

    public override void OnPlayerDie()
    {
        base.OnPlayerDie();
    }

}
