/// <summary>
/// The player of the mission scene and its camera.
/// </summary>
public class PlayerControl : SingletonMono<PlayerControl>
{
    public ThirdCameraControl thirdCameraControl;
}
