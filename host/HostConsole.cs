/*
 * Turns text commands into simulated player input and engine steps, then prints what the scene
 * holds. Execute splits each line into words and dispatches on the first word. Some commands
 * change input only (hold, release, stick, pointer); others also step the engine through
 * EngineLoop (press, key, pad, click, hover, frames). SetAction looks up the current binding for a
 * named action on the pad, keyboard or mouse, presses that element, and records it in pressed so
 * that a later release clears the same element. The pad field, set by "pad in" and cleared by "pad
 * out", decides whether stick and action input go to the joystick or to the keyboard.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using Rewired;
using UnityEngine;
using UnityEngine.Rendering.PostProcessing;

/// <summary>
/// Reads input lines as the player's controller: actions pressed, held or released by name (through
/// the key or button bound to them now), keys, the move stick, the mouse pointer, frames to run, a
/// pad plugged in or out, and what the screen would show of a named object (with its
/// post-processing effects).
/// </summary>
public class HostConsole
{
    readonly Scene scene;
    readonly TextWriter output;
    /// <summary>
    /// Null while no pad is plugged in; it decides where stick values and most actions go.
    /// </summary>
    Joystick pad;
    /// <summary>
    /// Maps an action name to the controller and element pressed for it, so release clears that
    /// element even if the pad or bindings changed since.
    /// </summary>
    readonly Dictionary<string, KeyValuePair<Controller, int>> pressed = new Dictionary<string, KeyValuePair<Controller, int>>();

    public HostConsole(Scene scene, TextWriter output)
    {
        this.scene = scene;
        this.output = output;
    }

    /// <summary>Runs one command; false once the command is quit.</summary>
    public bool Execute(string line)
    {
        // Empty entries are dropped, so "  press   honk " gives ["press", "honk"].
        var words = line.Trim().Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
        // Blank lines and comments do nothing but keep the loop running.
        if (words.Length == 0 || words[0].StartsWith("#"))
        {
            return true;
        }
        switch (words[0])
        {
            case "quit":
                return false;
            case "frames":
                // A missing or non-numeric count makes the lookup or int.Parse throw, and nothing
                // here catches it.
                EngineLoop.RunFrames(int.Parse(words[1]));
                break;
            case "press":
                // Down for one frame, then up for one frame, so a press costs two frames and the
                // game sees both edges.
                SetAction(words[1], true);
                EngineLoop.RunFrame();
                SetAction(words[1], false);
                EngineLoop.RunFrame();
                break;
            case "hold":
                // Hold and release change input only; the next frame-running command lets the game
                // see the change.
                SetAction(words[1], true);
                break;
            case "release":
                SetAction(words[1], false);
                break;
            case "key":
                // Matched ignoring case, so "space" finds Space; an unknown name throws.
                var key = (KeyboardKeyCode)Enum.Parse(typeof(KeyboardKeyCode), words[1], true);
                ReInput.controllers.Keyboard.SetKey(key, true);
                EngineLoop.RunFrame();
                ReInput.controllers.Keyboard.SetKey(key, false);
                EngineLoop.RunFrame();
                break;
            case "stick":
                // Invariant culture, so "0.5" parses the same under any locale.
                float x = float.Parse(words[1], CultureInfo.InvariantCulture), y = float.Parse(words[2], CultureInfo.InvariantCulture);
                if (pad != null)
                {
                    pad.SetAxis(0, x);
                    pad.SetAxis(1, y);
                }
                else
                {
                    var keyboard = ReInput.controllers.Keyboard;
                    // Without a pad the stick becomes digital WASD: x = 0.7 holds D, x = 0.3 holds
                    // nothing, and "stick 0 0" lets go of all four keys.
                    keyboard.SetKey(KeyboardKeyCode.D, x > 0.5f);
                    keyboard.SetKey(KeyboardKeyCode.A, x < -0.5f);
                    keyboard.SetKey(KeyboardKeyCode.W, y > 0.5f);
                    keyboard.SetKey(KeyboardKeyCode.S, y < -0.5f);
                }
                break;
            case "pointer":
                // z is 0; no frame runs.
                Input.mousePosition = new Vector3(float.Parse(words[1], CultureInfo.InvariantCulture), float.Parse(words[2], CultureInfo.InvariantCulture));
                break;
            case "pad":
                // A second "in" or an "out" with no pad changes nothing, but a frame still runs.
                if (words[1] == "in" && pad == null)
                {
                    pad = ReInput.ConnectJoystick("Pad", new Guid("d74a350e-fe8b-4e9e-bbcd-efff16d34115"));
                }
                else if (words[1] == "out" && pad != null)
                {
                    ReInput.DisconnectJoystick(pad.id);
                    pad = null;
                }
                EngineLoop.RunFrame();
                break;
            case "click":
            case "hover":
                // An unknown name throws KeyNotFoundException.
                var button = scene.named[words[1]].GetComponent<MouseableButton>();
                // Hover is only ever set to true here.
                if (words[0] == "click") button.Click(); else button.Hover(true);
                EngineLoop.RunFrame();
                break;
            case "goals":
                // Unity's bool conversion is false for a missing or destroyed object.
                if (!scene.gameManager)
                {
                    output.WriteLine("no world is loaded");
                    break;
                }
                foreach (var goal in scene.gameManager.goalManager.goals)
                {
                    output.WriteLine("goal " + goal.goalInfo.goalName + " (" + goal.goalInfo.goalList + "): " + (goal.awarded ? "awarded" : "not awarded"));
                }
                break;
            case "gui":
                output.WriteLine("gui: " + string.Join(" | ", GUI.labels));
                break;
            case "show":
                // The remaining words are rejoined with single spaces, so object names may contain
                // spaces; "show" with no name looks up "".
                Show(string.Join(" ", words, 1, words.Length - 1));
                break;
            default:
                // The whole line is echoed back, not only the first word.
                output.WriteLine("unknown command: " + line);
                break;
        }
        return true;
    }

    /// <summary>
    /// Presses what is bound to the action now (on the pad when one is in, else on the keyboard; else
    /// on the mouse), or lets go of the element that was pressed for it.
    /// </summary>
    void SetAction(string name, bool down)
    {
        if (!down)
        {
            // Releasing an action that was never pressed does nothing.
            if (pressed.TryGetValue(name, out var held)) held.Key.SetElementValue(held.Value, 0f);
            pressed.Remove(name);
            return;
        }
        // An unknown action name throws. Action 34 ("cheat") goes to the SYSTEM player and always
        // to the keyboard, where InputSetup binds it to C.
        int action = InputSetup.actions[name];
        var player = ReInput.players.GetPlayer(action == 34 ? "SYSTEM" : "Player0");
        Controller controller = pad != null && action != 34 ? (Controller)pad : ReInput.controllers.Keyboard;
        // The chosen controller is tried first, then the mouse; the first element bound to the
        // action wins.
        foreach (var c in new[] { controller, ReInput.controllers.Mouse })
        {
            var bound = player.controllers.maps.GetMaps(c).SelectMany(m => m.AllMaps).FirstOrDefault(m => m.actionId == action);
            if (bound != null)
            {
                c.SetElementValue(bound.elementIdentifierId, 1f);
                pressed[name] = new KeyValuePair<Controller, int>(c, bound.elementIdentifierId);
                return;
            }
        }
        output.WriteLine("nothing is bound to " + name);
    }

    void Show(string name)
    {
        // Covers both a name that is not registered and an object that has been destroyed.
        if (!scene.named.TryGetValue(name, out var go) || !go)
        {
            output.WriteLine("no object named " + name);
            return;
        }
        output.WriteLine(name + ": position " + go.transform.position.ToString("F2") + ", active " + go.activeInHierarchy);
        foreach (var c in go.GetComponents<MonoBehaviour>())
        {
            output.WriteLine("  " + c.GetType().Name + (c.enabled ? "" : " (disabled)"));
        }
        // Camera is not a MonoBehaviour, so the loop above skips it and it gets its own line.
        var camera = go.GetComponent<Camera>();
        if (camera != null)
        {
            output.WriteLine("  Camera" + (camera.enabled ? "" : " (disabled)") + (camera.orthographic ? ", size " + camera.orthographicSize.ToString("F2", CultureInfo.InvariantCulture) : ""));
        }
        var volume = go.GetComponent<PostProcessVolume>();
        // Without a volume the sequence is empty and no effects are printed.
        foreach (var effect in volume != null ? volume.profile.settings : Enumerable.Empty<PostProcessEffectSettings>())
        {
            // Prints every public FloatParameter field found by reflection, e.g. "AmbientOcclusion
            // on, intensity 1.00".
            output.WriteLine("  " + effect.GetType().Name + (effect.enabled.value ? " on" : " off") + string.Concat(effect.GetType().GetFields().Where(f => f.FieldType == typeof(FloatParameter))
                .Select(f => ", " + f.Name + " " + ((FloatParameter)f.GetValue(effect)).value.ToString("F2", CultureInfo.InvariantCulture))));
        }
        var text = go.GetComponent<TMPro.TMP_Text>();
        if (text != null)
        {
            output.WriteLine("  text: " + text.text);
        }
        // Goose state is added only when this object is the scene's goose; the light-bar colour is
        // added only while a pad is in, looked up by its id.
        if (scene.goose && go == scene.goose.gameObject)
        {
            var g = scene.goose;
            output.WriteLine("  state " + g.currentState + ", running " + g.isRunning + ", sneaking " + g.isSneaking + ", swimming " + g.isSwimming
                + ", flapping " + g.gooseWings.isFlapping + ", holding " + (g.holder.holding ? g.holder.holding.name : "nothing")
                + (pad != null ? ", light bar " + PS4LightBar.colors[pad.id] : ""));
        }
    }
}
