/// <summary>
/// Table of weapon rows; no lookups beyond the base.
/// </summary>
public class ConfigWeapon : BNDataTable<ConfigWeaponRecord>
{
}
