/*
 * Drives the game with scripted input commands and checks how controllers are tracked, mapped,
 * displayed and saved. Plugging pads in and out changes the active controller and the glyph
 * family, pausing switches which map categories are enabled, and bindings changed in the rebind
 * menus must survive a restart. OpenRebindMenu and Rebind move through the menus by counted
 * presses from the options page, so they depend on the menus' fixed row order. Honks counts logged
 * honk sound events, which is how most tests see whether an input reached the goose.
 */
using System.IO;
using System.Linq;
using Rewired;
using Xunit;

public class ControlsTests : SessionTest
{
    /// <summary>
    /// All map assertions read through Rewired player 0.
    /// </summary>
    Player Player0 => ReInput.players.GetPlayer(0);

    /// <summary>From the options page into the keyboard rebind menu (15 rows down) or the pad's (14).</summary>
    void OpenRebindMenu(bool keyboard)
    {
        OpenOptions();
        // The keyboard menu sits one row below the pad menu. A wrong count confirms some other
        // options row, and every later scripted step then drifts.
        Play(Times(keyboard ? 15 : 14, "press down"));
        Play("press confirm");
    }

    /// <summary>In the keyboard rebind menu: picks the row and presses the new key.</summary>
    void Rebind(int row, string key)
    {
        // row is the number of down presses from where the cursor rests when the menu opens.
        Play(Times(row, "press down"));
        // The ten frames after the key let the listening row take it before the next scripted
        // command runs.
        Play("press confirm", "key " + key, "frames 10");
    }

    /// <summary>
    /// Counts logged honk sound events, so a value of 1 after two key presses shows only one of
    /// them honked.
    /// </summary>
    int Honks => CountLines("event:/goose/honk at");

    [Fact]
    public void PadPluggedInAndOutSwitchesTheActiveController()
    {
        // Cleared first so that the lookup by pad id below sees only the colour set for this pad.
        PS4LightBar.colors.Clear();
        StartScene();
        Play("pad in");
        var pad = ReInput.controllers.Joysticks[0];
        Assert.Same(pad, ControllerManager.ActiveController);
        Assert.Same(pad, ControllerManager.ActiveJoystick);
        Assert.Equal(ControllerText.ControllerGlyphType.Xbox360, ControllerText.CurrentGlyphType);
        Assert.Equal(LightBarColor.LightBarWhite, PS4LightBar.colors[pad.id]);

        Play("pad out");
        // Unplugging the only pad falls back to the keyboard instead of leaving no active
        // controller.
        Assert.Equal(ControllerType.Keyboard, ControllerManager.ActiveController.type);
        Assert.Null(ControllerManager.ActiveJoystick);
        Assert.True(ControllerText.isKeyboard);
    }

    [Fact]
    public void SecondPadAlikeGetsTheFirstOnesMapsAndUnpluggingItChangesNoHardwareType()
    {
        StartScene();
        Play("pad in");
        var first = ReInput.controllers.Joysticks[0];
        // Removing honk from the first pad's map lets the next assertion tell whether the second
        // pad got a copy of this edited map.
        Player0.controllers.maps.GetMap(first, 0, 0).DeleteElementMapsWithAction(MGR.INPUTS.ACTION_HONK);
        int typeChanges = 0;
        System.Action<Controller> count = c => typeChanges++;
        // Counts hardware-type changes while a second pad of the same type connects and leaves.
        // The handler is taken off before asserting so that later tests are not affected.
        ControllerManager.JoystickHardwareTypeChangedEvent += count;
        var second = ReInput.ConnectJoystick("Pad", ControllerManager.XBOX_360_CONTROLLER_GUID);
        Assert.Null(Player0.controllers.maps.GetFirstElementMapWithAction(second, MGR.INPUTS.ACTION_HONK, false));
        ReInput.DisconnectJoystick(second.id);
        ControllerManager.JoystickHardwareTypeChangedEvent -= count;

        // The first pad stays active after the second one disconnects.
        Assert.Same(first, ControllerManager.ActiveJoystick);
        Assert.Equal(0, typeChanges);
    }

    [Fact]
    public void MapsFollowTheMode()
    {
        StartGame();
        Play("key Space");
        Assert.Equal(1, Honks);

        // While paused, Space no longer honks. Keyboard map category 0 is disabled and category 3
        // is enabled, so the count stays at 1.
        Play("press pause", "key Space");
        Assert.Equal(1, Honks);
        Assert.False(Player0.controllers.maps.GetMap(ReInput.controllers.Keyboard, 0, 0).enabled);
        Assert.True(Player0.controllers.maps.GetMap(ReInput.controllers.Keyboard, 3, 0).enabled);
    }

    [Fact]
    public void GlyphsFollowTheDeviceFamily()
    {
        StartScene();
        // With no pad connected, tags expand to keyboard key names.
        Assert.Equal("Honk: SPACE, grab: E", ControllerText.FillInTags("Honk: <honkButton>, grab: <useButton>"));

        Play("pad in");
        Assert.Equal("Honk: [A]", ControllerText.FillInTags("Honk: <honkButton>"));
        Play("pad out");
        // Connecting a pad with the DS4 guid switches the tags to that family's names, so [A]
        // becomes [Cross].
        ReInput.ConnectJoystick("Wireless Controller", ControllerManager.DS4_CONTROLLER_GUID);
        Assert.Equal("[Cross] [R1]", ControllerText.FillInTags("<honkButton> <zoomInButton>"));
    }

    [Fact]
    public void HonkReboundInTheMenuIsSavedAndHonksOnlyOnTheNewKeyAtTheNextStart()
    {
        StartScene();
        OpenRebindMenu(true);
        // Rebinds the eighth row down to H. The assertions below show that this row holds the honk
        // action.
        Rebind(8, "H");
        Play("press back");
        Restart();
        Play("press confirm");
        BeginFromMainMenu();
        // Space is pressed as well. A count of 1 means only H honks and the old Space binding is
        // gone.
        Play("key H", "key Space");

        Assert.Equal(1, Honks);
        // The saved keyboard XML must name the honk action, as proof the binding was written to
        // disk.
        Assert.Contains("<!-- ACTION_HONK -->", File.ReadAllText(Path.Combine(folder, "Data", "ControlBinding_Keyboard_Default_Gameplay.xml")));
    }

    [Fact]
    public void ClashInAnotherMapRemovesThatBinding()
    {
        StartScene();
        OpenRebindMenu(true);
        Rebind(8, "P");
        Play("press back", "press back");
        BeginFromMainMenu();
        Play("key P");

        // Pressing P in play honks and leaves the game out of the menu, so P's binding in the
        // other map was removed.
        Assert.Equal(1, Honks);
        Assert.False(scene.baseManager.isInMenu);
    }

    [Fact]
    public void ClashAndClearLeaveARowEmptyThatBlocksLeavingUntilReset()
    {
        StartScene();
        OpenRebindMenu(true);
        Rebind(8, "E");
        // Read right after E is taken for honk. Grab's keyboard binding is already gone.
        var grab = Player0.controllers.maps.GetFirstElementMapWithAction(ControllerType.Keyboard, MGR.INPUTS.ACTION_GRAB, false);
        Play("press tertiary", "press back");
        var menu = scene.mainMenuBase.optionsMenu.keyboardRebindMenu;
        Assert.Null(grab);
        // Back is refused while a row is empty: the menu stays enabled and shows the warning text.
        Assert.True(menu.enabled);
        Assert.Contains(menu.GetComponentsInChildren<LocalizedText>(), t => t.text == "Every action needs a binding");

        Play(Times(8, "press up"));
        // Confirming on the row eight above the honk row restores the bindings. Space honks again
        // afterwards, and back now leaves.
        Play("press confirm", "press back", "press back");
        BeginFromMainMenu();
        Play("key Space");
        Assert.Equal(1, Honks);
    }

    [Fact]
    public void ReturnIsRefusedForHonkSoItStillPassesTheSplashAfterRestart()
    {
        StartScene();
        OpenRebindMenu(true);
        Rebind(8, "Return");
        // Return is not taken, so the row is still listening when H arrives and honk ends up on H.
        Play("key H", "frames 10", "press back");
        Restart();
        // Return still passes the splash after restart because it was never given to honk.
        Play("key Return");
        BeginFromMainMenu();
        Play("key H");

        Assert.Equal(1, Honks);
    }

    [Fact]
    public void StickSwapChosenInThePadMenuStaysAfterRestart()
    {
        StartScene();
        Play("pad in");
        OpenRebindMenu(false);
        Play("press down", "press right", "press back");
        Restart();
        Play("pad in", "press confirm");
        BeginFromMainMenu();
        var pad = ReInput.controllers.Joysticks[0];
        // After restart, pushing the stick forward leaves z below 0.1, showing that the swap
        // chosen in the pad menu was saved.
        Play("stick 0 1", "frames 20");
        Assert.True(scene.goose.transform.position.z < 0.1f);

        Play("stick 0 0");
        // With the swap active, pad axis 3 walks the goose forward.
        pad.SetAxis(3, 1);
        Play("frames 20");
        Assert.True(scene.goose.transform.position.z > 0.5f);
    }

    [Fact]
    public void PadWithSavedRebindsPluggedInDuringPlayWalksTheGoose()
    {
        StartScene();
        Play("pad in");
        OpenRebindMenu(false);
        Play(Times(4, "press down"));
        Play("press confirm", "press honk", "frames 10", "press back", "press back");
        BeginFromMainMenu();
        // Unplugging and replugging during play reloads the pad's maps, and the goose must still
        // walk with them.
        Play("pad out", "pad in", "stick 0 1", "frames 20");

        Assert.True(scene.goose.transform.position.z > 0.5f);
    }

    [Fact]
    public void PadInBeforeTheFirstFrameInitialisesInUIMode()
    {
        // The scene is built by hand instead of through StartScene, so the pad connects before the
        // usual start-up.
        scene = Scene.Build();
        host = new HostConsole(scene, System.Console.Out);
        Play("pad in");

        Assert.Equal(0, CountLines("Exception"));
        // No exception is logged, and the pad's category 9 map stays disabled when the pad arrives
        // this early.
        Assert.False(Player0.controllers.maps.GetMap(ReInput.controllers.Joysticks[0], 9, 0).enabled);
    }

    [Fact]
    public void ResetInThePadMenuKeepsPadAOnTheMenu()
    {
        StartScene();
        Play("pad in");
        OpenRebindMenu(false);
        Play("press confirm", "press confirm");

        // After the reset, the pad's category 0 map stays disabled and the rebind menu stays open.
        Assert.False(Player0.controllers.maps.GetMap(ReInput.controllers.Joysticks[0], 0, 0).enabled);
        Assert.True(scene.mainMenuBase.optionsMenu.joystickRebindMenu.enabled);
    }

    [Fact]
    public void TeachingTextShowsTheGlyphOfTheControllerInUse()
    {
        StartGame();
        var text = scene.named["HonkSign"].GetComponent<TMPro.TMP_Text>();
        Assert.Equal("Press SPACE to honk", text.text);

        // Pressing honk on the pad makes it the controller in use, and the sign is redrawn with
        // the pad glyph.
        Play("pad in", "press honk");
        Assert.Equal("Press [A] to honk", text.text);
    }

    [Fact]
    public void HoldingMouseMoveWalksTheGooseTowardThePointer()
    {
        StartGame();
        // Holding mousemove with the pointer at that screen position moves the goose toward
        // positive x.
        Play("pointer 1800 540", "hold mousemove", "frames 30");

        Assert.True(scene.goose.transform.position.x > 0.5f);
    }
}
