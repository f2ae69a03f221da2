using Rewired;

/// <summary>
/// Short vibrations on the player's pads for beak and honk actions. Nothing vibrates when the
/// vibration setting turns rumble off.
/// </summary>
public static class RumbleManager
{
    public static void TriggerRumbleRelease(Player player)
    {
        Rumble(player, 0.1f, 0.2f, 0.1f);
    }

    public static void TriggerRumblePickUp(Player player)
    {
        Rumble(player, 0.3f, 0.3f, 0.15f);
    }

    public static void TriggerRumblePeck(Player player)
    {
        Rumble(player, 0f, 0.4f, 0.1f);
    }

    public static void TriggerRumbleHonk(Player player)
    {
        Rumble(player, 0.5f, 0.2f, 0.2f);
    }

    /// <summary>
    /// Motor 0 is the heavy (low-frequency) motor and motor 1 the light one; levels are 0..1 and the
    /// duration is in seconds.
    /// </summary>
    static void Rumble(Player player, float heavyLevel, float lightLevel, float duration)
    {
        if (SettingsWardrobe.Iniitialised && SettingsWardrobe.RumbleDisabled)
        {
            return;
        }
        foreach (Joystick joystick in player.controllers.Joysticks)
        {
            joystick.SetVibration(0, heavyLevel, duration);
            joystick.SetVibration(1, lightLevel, duration);
        }
    }
}
