using UnityEngine;

/// <summary>
/// A cover of the scene that enemies may hide behind.
/// </summary>
public class Cover : MonoBehaviour
{
}
