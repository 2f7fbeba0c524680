/*
 * Shows or hides a particle system depending on whether this object's world height lies between
 * two limit transforms, checked every frame.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class GoTradeEventPrefabParticles : MonoBehaviour
{
    public ParticleSystem btnParticles;
    public RectTransform limitTop, limitBottom;

    private void Update()
    {
        // Both limits must be assigned before the first frame; GoTradeRewardEvent.Setup copies
        // them from the view.
        if (transform.position.y> limitTop.position.y || transform.position.y < limitBottom.position.y)
        {
            btnParticles.gameObject.SetActive(false);
        }
        else
        {
            btnParticles.gameObject.SetActive(true);
        }
    }
}
