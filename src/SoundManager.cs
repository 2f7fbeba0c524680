using UnityEngine;

/// <summary>
/// Plays the button sound and the in-game music.
/// </summary>
public class SoundManager : SingletonMono<SoundManager>
{
    public AudioSource audioSFX;
    public AudioSource audioMusic;
    public AudioClip clipButton;
    public AudioClip clipMusicInGame;
    public float volumeMusic = 1f;
    public float volumeMusicDown = 0.3f;

    public void ButtonSFX()
    {
        audioSFX.PlayOneShot(clipButton);
    }

    public void StartMusicInGame()
    {
        audioMusic.clip = clipMusicInGame;
        audioMusic.volume = volumeMusic;
        audioMusic.Play();
    }

    /// <summary>
    /// Lowers the in-game music, e.g. under the end-of-mission camera.
    /// </summary>
    public void ChangeVolumeIngameDown()
    {
        audioMusic.volume = volumeMusicDown;
    }
}
