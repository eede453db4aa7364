using System.Collections.Generic;
using UnityEngine.Events;

/// <summary>
/// Named events: listeners are kept per event name and all called when that event is triggered.
/// </summary>
public static class EventManager
{
    private static readonly Dictionary<string, UnityAction> events = new Dictionary<string, UnityAction>();

    public static void StartListening(string eventName, UnityAction listener)
    {
        UnityAction listeners;
        events.TryGetValue(eventName, out listeners);
        events[eventName] = listeners + listener;
    }

    public static void StopListening(string eventName, UnityAction listener)
    {
        UnityAction listeners;
        if (events.TryGetValue(eventName, out listeners))
        {
            events[eventName] = listeners - listener;
        }
    }

    public static void TriggerEvent(string eventName)
    {
        UnityAction listeners;
        if (events.TryGetValue(eventName, out listeners) && listeners != null)
        {
            listeners();
        }
    }
}
