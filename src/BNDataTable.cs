using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

/// <summary>
/// A data table asset: its rows in table order. Each record class has a public int id field.
/// </summary>
public class BNDataTable<T> : ScriptableObject where T : class
{
    private static readonly FieldInfo idField = typeof(T).GetField("id");

    public List<T> records = new List<T>();

    /// <summary>
    /// The first record whose id matches, or null.
    /// </summary>
    public T GetRecord(int id)
    {
        return records.Find(x => (int)idField.GetValue(x) == id);
    }
}
