using System.Collections.Generic;

public class ConfigPurchase : BNDataTable<ConfigPurchaseRecord>
{
    /// <summary>
    /// Every row of one offer (one row per object given), in table order.
    /// </summary>
    public List<ConfigPurchaseRecord> GetListPurchaseID(int purchase_id_)
    {
        return records.FindAll(x => x.purchase_id == purchase_id_);
    }
}
