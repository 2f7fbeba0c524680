using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The mission scene's points, covers and paths, looked up by the ids of the config tables.
/// </summary>
public class MissionConfig : MonoBehaviour
{
    public List<PointPickup> listPointPickUpsPath = new List<PointPickup>();
    public List<Cover> listCover = new List<Cover>();
    public List<PathMovement> listPathTransporter = new List<PathMovement>();
    public List<PathMovement> listPathBoss = new List<PathMovement>();
    public List<Transform> listPosThrowBarrel = new List<Transform>();
    public BossLaserControl bossLaserControl;

    /// <summary>
    /// A new list of the points of the path, in path order.
    /// </summary>
    public List<PointPickup> GetListPointPickUps(List<ConfigPathRecord> listConfigPath)
    {
        return listConfigPath.ConvertAll(configPath => GetPointPickUpPath(configPath.point_id));
    }

    public PointPickup GetPointPickUpPath(int pointId)
    {
        return listPointPickUpsPath.Find(point => point.id == pointId);
    }

    public List<Cover> GetListCover()
    {
        return listCover;
    }

    public PathMovement GetPathTransporter(int pathID)
    {
        return listPathTransporter.Find(path => path.id == pathID);
    }

    public PathMovement GetListPathBoss(int pathID)
    {
        return listPathBoss.Find(path => path.id == pathID);
    }
}
