using UnityEngine;

/// <summary>
/// Tutorial progress: the big step the player is on, and the tutorial's UI camera and overlay.
/// </summary>
public class TutorialManager : SingletonMono<TutorialManager>
{
    public bool isDoneTutorial;
    public int currentBigStep;
    public GameObject goCameraUI;
    public GameObject goTutorial;

    /// <summary>
    /// True while the tutorial is running and on this big step.
    /// </summary>
    public bool CheckStepTutorial(int step)
    {
        return !isDoneTutorial && currentBigStep == step;
    }

    public void SetCameraUI(bool isOn)
    {
        goCameraUI.SetActive(isOn);
    }

    /// <summary>
    /// Shows the overlay that guides the current big step.
    /// </summary>
    public void StartBigStep()
    {
        goTutorial.SetActive(true);
    }
}
