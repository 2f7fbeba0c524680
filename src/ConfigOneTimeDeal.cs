/*
 * One-time deal config rows and their table, which maps a deal id to the purchase id it sells.
 */
using UnityEngine;

[System.Serializable]
public class ConfigOneTimeDealRecord
{
    public int id;
    public string packet_name;
    public string description;
    public int purchase_id;
    public string old_price_id;
    public string pay_dolla_id;
}
public class ConfigOneTimeDeal : BNDataTable<ConfigOneTimeDealRecord>
{
    public ConfigOneTimeDeal() : base() { }

    public int GetPurchaseId(int id)
    {
        // Matches on the row's id field; Find yields null when no row matches, and reading
        // purchase_id then throws.
        return records.Find(config => config.id == id).purchase_id;
    }
}
