/*
 * A component whose Setup takes a weapon id and has an empty body.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class WeaponInfoEvent : MonoBehaviour
{
    public void Setup(int idWeapon)
    {
    }
}
