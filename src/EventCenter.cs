/*
 * Keeps one static multicast delegate per integer event ID. Handlers are combined when added, and
 * all of them run in order when the ID is raised. An ID whose last handler is removed is dropped
 * from the map. The Enum overloads convert the value to int first.
 */
using System;
using System.Collections.Generic;


public class EventCenter 
{
    public delegate void StandardDelegate(params object[] arg1);
    private static readonly Dictionary<int,StandardDelegate> m_eventMap = new Dictionary<int, StandardDelegate>();

    public static void AddEventHandler(Enum eventEnum, StandardDelegate d)
    {
        AddEventHandler(Convert.ToInt32(eventEnum), d);
    }
    /// <summary>
    /// Adding the same handler twice makes it run twice for each raise.
    /// </summary>
    public static void AddEventHandler(int eventID, StandardDelegate d)
    {
        if (!m_eventMap.ContainsKey(eventID))
        {
            m_eventMap[eventID] = d;
        }
        else
        {
            m_eventMap[eventID] = (StandardDelegate)Delegate.Combine(m_eventMap[eventID], d);
        }
    }

	public static void RaiseEvent(Enum eventEnum, params object[] e)
    {
        RaiseEvent(Convert.ToInt32(eventEnum), e);
    }
    public static void RaiseEvent(int eventID, params object[] e)
    {
        if (m_eventMap.ContainsKey(eventID))
        {
            // Passes e through as the argument array itself, not wrapped. An ID with no handlers
            // is ignored.
            m_eventMap[eventID](e);
        }
    }
    public static void RemoveEventHandler(Enum eventEnum,StandardDelegate d)
    {
        RemoveEventHandler(Convert.ToInt32(eventEnum), d);
    }
    public static void RemoveEventHandler(int eventID,StandardDelegate d)
    {
        if (m_eventMap.ContainsKey(eventID))
        {
             m_eventMap[eventID] = (StandardDelegate)Delegate.Remove(m_eventMap[eventID], d);
            if (m_eventMap[eventID] == null)
            {
                m_eventMap.Remove(eventID);
            }
        }
    }
}
