using UnityEngine;

/// <summary>
/// A scene path that a transporter or a boss follows, found by id.
/// </summary>
public class PathMovement : MonoBehaviour
{
    public int id;
}
