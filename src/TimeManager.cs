using System;
using UnityEngine;

/// <summary>
/// The game's clock. startGetServerTime takes the time once (there is no time server: this
/// machine's clock stands for it), and Now runs on from it with the game's time.
/// </summary>
public class TimeManager : Singleton<TimeManager>
{
    private bool isServerTime;
    private DateTime serverTime;
    private float receivedAt;

    public DateTime Now
    {
        get
        {
            if (!isServerTime) return DateTime.Now;
            return serverTime.AddSeconds(Time.realtimeSinceStartup - receivedAt);
        }
    }

    public void startGetServerTime()
    {
        serverTime = DateTime.Now;
        receivedAt = Time.realtimeSinceStartup;
        isServerTime = true;
    }
}
