using System;
using UnityEngine;

/// <summary>
/// A time event from the server: its rewards, each a reward index and a count.
/// </summary>
public class DataServerEvent
{
    public class Reward
    {
        public int compIdx;
        public int compCnt;
    }

    public string eventId;
    public Reward[] compList;
}

/// <summary>
/// Asks the time-event server (Strings.URL_TIMEEVENT) for the events open now and hands each on.
/// </summary>
public class TimeEventManager : Singleton<TimeEventManager>
{
    public event Action<DataServerEvent> OnHasEvent;

    public void CheckEvent()
    {
        foreach (DataServerEvent serverEvent in TimeEventServer.TakeOpenEvents(Singleton<Strings>.Instance.URL_TIMEEVENT))
        {
            Debug.Log("Time event: " + serverEvent.eventId);
            if (OnHasEvent != null)
                OnHasEvent(serverEvent);
        }
    }
}
