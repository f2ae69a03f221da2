/*
 * Shared surface between the game and mods. It holds a Log helper and static handler fields for
 * game events, which mods subscribe to with +=. It also holds the Mod attribute ModLoader searches
 * for, a data-less EventSubscriber attribute, and the exception thrown when no Mod type is found.
 */
using System;
using System.Runtime.InteropServices;

public class UntitledGooseAPI
{
    /// <summary>
    /// Windows kernel32 import; on other platforms the first Log call fails to bind and throws.
    /// </summary>
    [DllImport("kernel32.dll", CharSet = CharSet.Auto)]
    private static extern void OutputDebugString(string message);
    public static void Log(string message)
    {
        OutputDebugString(message);
        Console.WriteLine("test");
    }

    /// <summary>
    /// Plain static fields, not events. They start null, so code raising them must null-check, and
    /// any code can invoke or replace them.
    /// </summary>
    public static EventHandler<GooseHonkedEventArgs> OnGooseHonkedEvent;
    public static EventHandler<GooseShooedEventArgs> OnGooseShooedEvent;
    public static EventHandler<GooseStartEventArgs> OnGooseStartEvent;
    public static EventHandler<GoalAwardEventArgs> OnGoalAwardEvent;
    public static EventHandler<GooseEnteredWaterEventArgs> OnGooseEnteredWaterEvent;
    public static EventHandler<PersonStartEventArgs> OnPersonStartEvent;
    public static EventHandler<PersonHasNewTargetEventArgs> OnPersonHasNewTargetEvent;
    public static EventHandler<EventArgs> OnGameUpdateEvent;
    public static EventHandler<EventArgs> OnGamePaused;
    public static EventHandler<EventArgs> OnGameUnpaused;
    public static EventHandler<EventArgs> OnPauseToggle;
    public static EventHandler<PropDropEventArgs> OnPropDropEvent;
    public static EventHandler<PropGrabEventArgs> OnPropGrabEvent;
    public static EventHandler<PropHonkInMouthEventArgs> OnPropHonkInMouthEvent;
    public static EventHandler<PropImpactEventArgs> OnPropImpactEvent;
    public static EventHandler<EventArgs> OnPropVanishExpectedEvent;
    public static EventHandler<PropPinEventArgs> OnPropPinEvent;
    public static EventHandler<PropUnpinEventArgs> OnPropUnpinEvent;
    public static EventHandler<PropThrowEventArgs> OnPropThrowEvent;

    /// <summary>
    /// ModLoader only checks that this attribute is present; name and version are stored but not
    /// read there.
    /// </summary>
    public class Mod : Attribute
    {
        public string name;
        public string version;

        public Mod(string name, string version)
        {
            this.name = name;
            this.version = version;
        }
    }

    public class EventSubscriber : Attribute
    {
        public EventSubscriber()
        {

        }
    }

    public class ModTypeNotFoundException : Exception
    {
        public ModTypeNotFoundException(string message) : base(message)
        {

        }
    }
}
