/*
 * Serializable purchase offer that pairs what is bought (type, id, count, bonus count, bonus
 * percent) with what is paid, plus InappData holding a list of offers.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class ConfigPurchaseRecord
{
    public int id;
    public string purchase_name;
    public string description;
    public int purchase_id;
    public string image_name;
    public int day_num;
    public ObjectType buy_object_type;
    public int buy_object_id;
    public int buy_num;
    public int buy_num_bonus;
    public int free_bonus_percent;
    public ObjectType pay_object_type;
    public int pay_object_id;
    public int pay_num;
    public string pay_dolla_id;
    public string pay_watch_ad;
}

[System.Serializable]
public class InappData
{
    [SerializeField]
    public List<ConfigPurchaseRecord> lsInapp;
}
