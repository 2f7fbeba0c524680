using UnityEngine;

/// <summary>
/// Opening part of the gacha screen; its reward tiles read the GachaView's param through it.
/// </summary>
public class OpenChestControl : MonoBehaviour
{
    public GachaView gachaView;
}
