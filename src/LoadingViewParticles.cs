using UnityEngine;

/// <summary>
/// Particles of the loading bar, played whenever its progress changes.
/// </summary>
public class LoadingViewParticles : MonoBehaviour
{
    public ParticleSystem particlesLoading;

    public void OnPlayParticlesLoadingView()
    {
        particlesLoading.Play();
    }
}
