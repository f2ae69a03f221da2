/*
 * Logs once that it has loaded, then attaches one logging handler to each event of
 * UntitledGooseAPI, all in the constructor. Each handler ignores its sender and arguments and
 * writes a fixed "mod: …" line, so the log shows which events fired and in what order. None of the
 * handlers is removed anywhere in this class. The game-update handler is the only one with state,
 * counting calls in a field so that it logs once.
 */
using System;

/// <summary>
/// An example mod: its constructor adds a handler to each API event that logs the event's name.
/// </summary>
[UntitledGooseAPI.Mod("ExampleMod", "1.0")]
public class ExampleMod
{
    public ExampleMod()
    {
        // Logged before any handler is attached, so it comes ahead of every "mod:" line.
        UntitledGooseAPI.Log("ExampleMod loaded");
        // The handlers take (sender, args) and use neither, so each line names only the event.
        UntitledGooseAPI.OnGooseHonkedEvent += (s, e) => UntitledGooseAPI.Log("mod: goose honked");
        UntitledGooseAPI.OnGooseShooedEvent += (s, e) => UntitledGooseAPI.Log("mod: goose shooed");
        UntitledGooseAPI.OnGooseStartEvent += (s, e) => UntitledGooseAPI.Log("mod: goose started");
        UntitledGooseAPI.OnGoalAwardEvent += (s, e) => UntitledGooseAPI.Log("mod: goal awarded");
        UntitledGooseAPI.OnGooseEnteredWaterEvent += (s, e) => UntitledGooseAPI.Log("mod: goose entered water");
        UntitledGooseAPI.OnPersonStartEvent += (s, e) => UntitledGooseAPI.Log("mod: person started");
        UntitledGooseAPI.OnPersonHasNewTargetEvent += (s, e) => UntitledGooseAPI.Log("mod: person has a new target");
        UntitledGooseAPI.OnGamePaused += (s, e) => UntitledGooseAPI.Log("mod: game paused");
        UntitledGooseAPI.OnGameUnpaused += (s, e) => UntitledGooseAPI.Log("mod: game unpaused");
        UntitledGooseAPI.OnPauseToggle += (s, e) => UntitledGooseAPI.Log("mod: pause toggled");
        UntitledGooseAPI.OnPropDropEvent += (s, e) => UntitledGooseAPI.Log("mod: prop dropped");
        UntitledGooseAPI.OnPropGrabEvent += (s, e) => UntitledGooseAPI.Log("mod: prop grabbed");
        UntitledGooseAPI.OnPropHonkInMouthEvent += (s, e) => UntitledGooseAPI.Log("mod: honk in mouth");
        UntitledGooseAPI.OnPropImpactEvent += (s, e) => UntitledGooseAPI.Log("mod: prop impact");
        UntitledGooseAPI.OnPropVanishExpectedEvent += (s, e) => UntitledGooseAPI.Log("mod: prop vanish expected");
        UntitledGooseAPI.OnPropPinEvent += (s, e) => UntitledGooseAPI.Log("mod: prop pinned");
        UntitledGooseAPI.OnPropUnpinEvent += (s, e) => UntitledGooseAPI.Log("mod: prop unpinned");
        UntitledGooseAPI.OnPropThrowEvent += (s, e) => UntitledGooseAPI.Log("mod: prop thrown");
        // Raised every frame; only the first is logged so the console stays readable.
        UntitledGooseAPI.OnGameUpdateEvent += (s, e) => { if (frames++ == 0) UntitledGooseAPI.Log("mod: game updating"); };
    }

    /// <summary>
    /// Counts game-update calls for that handler and is read by nothing else; it starts at 0.
    /// </summary>
    int frames;
}
