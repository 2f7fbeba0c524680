using System.Collections.Generic;

public class ConfigSkin : BNDataTable<ConfigSkinRecord>
{
    /// <summary>
    /// The skins of one weapon, in table order.
    /// </summary>
    public List<ConfigSkinRecord> GetListSkin(int weapon_id_)
    {
        return records.FindAll(x => x.weapon_id == weapon_id_);
    }
}
