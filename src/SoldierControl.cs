/// <summary>
/// A soldier enemy; a dropped one is in its helicopter or truck until it leaves.
/// </summary>
public class SoldierControl : EnemyControl
{
    public bool isInHelicopter;
    public bool isInTruckCar;
}
