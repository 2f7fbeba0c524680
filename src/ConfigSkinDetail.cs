using System.Collections.Generic;

/// <summary>
/// One bonus of a skin: a property raised by value_percent.
/// </summary>
[System.Serializable]
public class ConfigSkinDetailRecord
{
    public int id;
    public int skin_detail_id;
    public SkinPropertyType property_type;
    public float value_percent;
}

public class ConfigSkinDetail : BNDataTable<ConfigSkinDetailRecord>
{
    /// <summary>
    /// Every bonus with this skin_detail_id, in table order.
    /// </summary>
    public List<ConfigSkinDetailRecord> GetListSkinDetail(int skin_detail_id_)
    {
        return records.FindAll(x => x.skin_detail_id == skin_detail_id_);
    }
}
