/// <summary>
/// The scene's laser boss, set up in place instead of instantiated.
/// </summary>
public class BossLaserControl : EnemyControl
{
    public EnemyBossLazerCreateData dataBossLaser;

    public void Setup(EnemyBossLazerCreateData data)
    {
        dataBossLaser = data;
        enemyType = EnemyTypeEnum.Boss;
        OnSetup(data.configBoss.id);
    }
}
