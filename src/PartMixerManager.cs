/// <summary>
/// Keeps the audio mixer snapshot the mission music plays with.
/// </summary>
public class PartMixerManager : SingletonMono<PartMixerManager>
{
    public string currentSnapShot;

    public void SetSnapShot(string snapShotName)
    {
        currentSnapShot = snapShotName;
    }
}
