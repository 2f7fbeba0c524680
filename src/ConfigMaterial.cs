/// <summary>
/// One upgrade material, for one weapon type; rare is its star count.
/// </summary>
[System.Serializable]
public class ConfigMaterialRecord
{
    public int id;
    public string material_name;
    public string description;
    public string image_name;
    public int rare;
    public WeaponType weaponType;
    public int materialType;
}

public class ConfigMaterial : BNDataTable<ConfigMaterialRecord>
{
}
