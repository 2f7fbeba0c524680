using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A scene point a soldier walks or runs to. ConfigPathRecord.point_id names it by id.
/// </summary>
public class PointPickup : MonoBehaviour
{
    public int id;
    public EnemyControl currentEnemy;  // enemy holding the point; null when free
    public float riskValueMin;
    public float riskValueMax;
    public TypeSoldierMove typeMove;
    public List<PointPickup> listPointOption = new List<PointPickup>();  // cover options walked before this point

    public Vector3 GetPosition()
    {
        return transform.position;
    }
}
