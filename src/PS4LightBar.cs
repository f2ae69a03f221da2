using System.Collections.Generic;
using Rewired;

/// <summary>
/// Sets the light bar colour of the pads. The light bar is a device that cannot be had here, so
/// this stands in for it: the colour of each pad is only kept, by joystick id.
/// </summary>
public static class PS4LightBar
{
    public static readonly Dictionary<int, LightBarColor> colors = new Dictionary<int, LightBarColor>();

    /// <summary>
    /// A newly connected pad starts white.
    /// </summary>
    public static void SetLightBarInitial(Joystick joystick)
    {
        if (joystick != null)
        {
            colors[joystick.id] = LightBarColor.LightBarWhite;
        }
    }

    public static void SetLightBarForPlayer(Player player, LightBarColor color)
    {
        foreach (Joystick joystick in player.controllers.Joysticks)
        {
            colors[joystick.id] = color;
        }
    }

    public static void SetColorAll(LightBarColor color)
    {
        foreach (Joystick joystick in ReInput.controllers.Joysticks)
        {
            colors[joystick.id] = color;
        }
    }
}
