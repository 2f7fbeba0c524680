using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// The player's third-person camera.
/// </summary>
public class ThirdCameraControl : MonoBehaviour
{
    [SerializeField]
    private float timeLastHit = 1f;

    /// <summary>
    /// Holds on the last hit, then calls done after timeLastHit of scaled time.
    /// </summary>
    public void LastHitAction(Transform target, Action done)
    {
        StartCoroutine(LastHit(done));
    }

    IEnumerator LastHit(Action done)
    {
        yield return new WaitForSeconds(timeLastHit);
        done();
    }
}
