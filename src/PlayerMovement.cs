using UnityEngine;

/// <summary>
/// A step of the player's way through the scene.
/// </summary>
public class PlayerMovement : MonoBehaviour
{
}
