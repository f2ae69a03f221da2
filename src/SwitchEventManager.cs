using System.Collections.Generic;

/// <summary>
/// Named events that switches, zones and goals fire and listen for, such as "enterAreaGarden".
/// </summary>
public static class SwitchEventManager
{
    private static Dictionary<string, SwitchEvent> listeners = new Dictionary<string, SwitchEvent>();

    public static void AddListener(string eventName, SwitchEvent listener)
    {
        SwitchEvent existing;
        listeners.TryGetValue(eventName, out existing);
        listeners[eventName] = existing + listener;
    }

    /// <summary>
    /// Forgets every listener, as the world that added them is unloaded.
    /// </summary>
    public static void RemoveAllListeners()
    {
        listeners.Clear();
    }

    /// <summary>
    /// Calls every listener of eventName; a name nobody listens for does nothing.
    /// </summary>
    public static void TriggerEvent(string eventName)
    {
        SwitchEvent listener;
        if (eventName != null && listeners.TryGetValue(eventName, out listener) && listener != null)
        {
            listener();
        }
    }
}
