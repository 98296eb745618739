// Replacement for the vp_Timer plug-in (a scheduler of delayed callbacks), with the members the
// scripts call: In schedules a callback after a delay on the game clock, optionally tracked by a
// Handle that can tell whether it is still pending and cancel it.
using System.Collections.Generic;
using UnityEngine;

public class vp_Timer : MonoBehaviour
{
    public delegate void Callback();

    public class Handle
    {
        internal Event Event;

        public bool Active
        {
            get { return Event != null && !Event.Done; }
        }

        public void Cancel()
        {
            if (Event != null)
            {
                Event.Done = true;
                Event = null;
            }
        }
    }

    internal class Event
    {
        public float DueTime;
        public Callback Callback;
        public bool Done;
    }

    private static vp_Timer instance;
    private static readonly List<Event> events = new List<Event>();

    public static void In(float delay, Callback callback, Handle timerHandle = null)
    {
        if (instance == null)
        {
            // Timers live on their object: a new one starts with none pending.
            events.Clear();
            GameObject go = new GameObject("Timers");
            DontDestroyOnLoad(go);
            instance = go.AddComponent<vp_Timer>();
        }
        Event e = new Event { DueTime = Time.time + delay, Callback = callback };
        if (timerHandle != null)
        {
            // A handle tracks one timer: scheduling through it again replaces the pending one.
            timerHandle.Cancel();
            timerHandle.Event = e;
        }
        events.Add(e);
    }

    public static void CancelAll()
    {
        foreach (Event e in events)
        {
            e.Done = true;
        }
        events.Clear();
    }

    public static void DestroyAll()
    {
        CancelAll();
        if (instance != null)
        {
            Destroy(instance.gameObject);
            instance = null;
        }
    }

    private void Update()
    {
        Event[] due = events.FindAll(e => !e.Done && e.DueTime <= Time.time).ToArray();
        foreach (Event e in due)
        {
            e.Done = true;
            events.Remove(e);
            if (e.Callback != null)
            {
                e.Callback();
            }
        }
        events.RemoveAll(e => e.Done);
    }
}
