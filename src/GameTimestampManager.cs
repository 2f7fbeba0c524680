using System;

/// <summary>
/// The clock the game reads for events, countdowns and daily checks.
/// </summary>
public class GameTimestampManager : SingletonMono<GameTimestampManager>
{
    public DateTime GetCurrentTime()
    {
        return DateTime.Now;
    }
}
