/*
 * Serializable item config row with name, description, image and item type, and the BNDataTable
 * that holds these rows.
 */
using UnityEngine;

[System.Serializable]
public class ConfigItemRecord
{
    public int id;
    public string item_name;
    public string description;
    public string image_name;
    public ItemType item_type;
}
public class ConfigItem : BNDataTable<ConfigItemRecord>
{
	public ConfigItem() : base() { }
}
