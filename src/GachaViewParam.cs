/// <summary>
/// Opens the gacha for a weapon's material: rewards of that weapon type and material type get the
/// notify marker.
/// </summary>
public class GachaViewParam : ViewParam
{
    public int idWeapon;
    public int idMaterialType;
}
