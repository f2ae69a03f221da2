/*
 * Builds and drives a settings page for rebinding input actions, either on the active joystick or
 * on keyboard and mouse, depending on rebindType. Initialize generates the rows and registers each
 * button in littleMenu's parallel lists. It then creates a Rebinder whose finish and
 * disallowed-element events call back into this menu. Choosing a rebind row calls StartToRebind,
 * which blocks navigation through waitingForInput until OnRebindComplete re-enables input after a
 * short real-time delay. Changes set _saveOnExit, and TryGoingBack writes maps only when it is
 * set, letting the player leave only if every rebind row still has a binding or the joystick page
 * has no pad.
 */
using Rewired;
using Rewired.Platforms;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Scripting;

public class RebindMenu : Menu
{
    /// <summary>
    /// Selects the joystick page or the keyboard/mouse page; it decides which rows are built, which
    /// controller is targeted, which events are subscribed and what is saved on exit.
    /// </summary>
    [SerializeField] public Rebinder.RebindType rebindType;
    [SerializeField] private SettingsMenu settingsMenu;
    [SerializeField] private GameObject settingRebindPrefab;
    [SerializeField] private GameObject settingOptionPrefab;
    [SerializeField] private LocalizedText issuePromptText;
    /// <summary>
    /// Localization keys for SetMissingPrompt: MISSING_REBIND when trying to leave with an unbound
    /// action, MISSING_CONTROLLER when the joystick page is used with no pad connected.
    /// </summary>
    [SerializeField] private string MISSING_REBIND = "REBIND_MISSING_BINDING";
    [SerializeField] private string MISSING_CONTROLLER = "REBIND_MISSING_CONTROLLER";
    /// <summary>
    /// FMOD event paths; each one is checked with IsNullOrWhiteSpace before playing, so an empty or
    /// blank value silences that sound.
    /// </summary>
    [FMODUnity.EventRef]
    [SerializeField] private string SFXtoggleEvent = "event:/UI/ui_options_toggle";
    [FMODUnity.EventRef]
    [SerializeField] private string SFXRebindClear = "event:/UI/ui_options_toggle";
    [FMODUnity.EventRef]
    [SerializeField] private string SFXRebindSuccess = "event:/UI/ui_options_toggle";
    [FMODUnity.EventRef]
    [SerializeField] private string SFXRebindFail = "event:/UI/ui_options_toggle";
    /// <summary>
    /// Cached by UpdateControllerType, which compares fresh values against these two to report
    /// whether anything changed.
    /// </summary>
    [HideInInspector] public ControllerText.ControllerGlyphType controllerGlyphType;
    [HideInInspector] public Controller controller;
    /// <summary>
    /// True from StartToRebind until RenableInputWithDelay runs; while set, Up, Down, Accept, Back,
    /// Tertiary and Esc do nothing, but Left and Right still work.
    /// </summary>
    [HideInInspector] private bool waitingForInput;
    [HideInInspector] private float timeAtStartRebind;
    [HideInInspector] private RebindableMenuOption rebindOption;
    /// <summary>
    /// Set by a reset, a clear, a successful rebind or a stick swap, and cleared on MenuEnter;
    /// TryGoingBack saves maps only when it is true.
    /// </summary>
    private bool _saveOnExit = false;
    /// <summary>
    /// Created only on the joystick page, so it stays null on the keyboard page; OnDestroy checks
    /// for that before unsubscribing.
    /// </summary>
    private SettingsOption _moveStickSetting;
    public Rebinder rebinder { get; private set; }

    /// <summary>
    /// GenerateMenuOptions runs first because on the joystick page it creates _moveStickSetting,
    /// which UpdateControllerType then writes to; RefreshAll needs the rows and the littleMenu
    /// lists to be filled.
    /// </summary>
    protected override void Initialize()
    {
        // A littleMenu that is already assigned is kept; a new one is made only when none exists,
        // before ProcessElements fills its lists.
        if (this.littleMenu == null)
            this.littleMenu = new LittleMenu();
        List<SettingsPadding> elements = this.GenerateMenuOptions();
        this.ProcessElements(elements);
        this.rebinder = new Rebinder(this.rebindType);
        // These subscriptions, and the onSelectionChange one below, are removed again in
        // OnDestroy.
        this.rebinder.onRebindFinishedEvent += this.OnRebindComplete;
        this.rebinder.onDisallowedElementPressed += this.OnDisallowedRebindElement;
        this.UpdateControllerType();
        this.littleMenu.onSelectionChange += this.UpdateHighlight;
        this.RefreshAll();
        this.initialized = true;
        this.issuePromptText.gameObject.SetActive(false);
    }

    /// <summary>
    /// Unsubscribes the handlers added in Initialize and GenerateControllerOptions; the null check
    /// covers the keyboard page, where no stick setting exists.
    /// </summary>
    private void OnDestroy()
    {
        this.rebinder.onRebindFinishedEvent -= this.OnRebindComplete;
        this.rebinder.onDisallowedElementPressed -= this.OnDisallowedRebindElement;
        this.littleMenu.onSelectionChange -= this.UpdateHighlight;
        if (_moveStickSetting == null)
            return;
        this._moveStickSetting.Menu.onSelectionChange -= this.OnStickSelectionChange;
    }
    
    /// <summary>
    /// Rows are ordered: reset, padding, page-specific rows, padding, back. Padding takes no
    /// littleMenu slot or options entry, so the reset button is selection 0 and options indices
    /// match selection indices.
    /// </summary>
    protected override List<SettingsPadding> GenerateMenuOptions()
    {
        List<SettingsPadding> elements = new List<SettingsPadding>();
        elements.Add(new SettingsButton("REBIND_RESET", this.ResetToDefault, ""));
        elements.Add(new SettingsPadding());
        if (this.rebindType == Rebinder.RebindType.Joystick)
        {
            this.GenerateControllerOptions(elements);
        }
        else
        {
            this.GenerateKeyboardOptions(elements);
        }
        elements.Add(new SettingsPadding());
        elements.Add(new SettingsButton("BACK", this.TryGoingBack, this.exitMenuSound));
        return elements;
    }

    /// <summary>
    /// The stick-swap toggle goes first, so it becomes options index 1 right after reset; changes
    /// to its selection call OnStickSelectionChange.
    /// </summary>
    private void GenerateControllerOptions(List<SettingsPadding> elements)
    {
        _moveStickSetting = new SettingsOption(SettingsWardrobe.Instance.SwappedMoveStick, true, this.SFXtoggleEvent, true);
        this._moveStickSetting.Menu.onSelectionChange += this.OnStickSelectionChange;
        elements.Add(this._moveStickSetting);
        elements.Add(new SettingsPadding());
        // Joystick rows pass no axis range; Rebinder.StartRebind binds the whole axis range on the
        // pad regardless of the row.
        elements.Add(new RebindableMenuOption(MGR.INPUTS.ACTION_RUN, "ACTION_RUN"));
        elements.Add(new RebindableMenuOption(MGR.INPUTS.ACTION_GRAB, "ACTION_GRAB"));
        elements.Add(new RebindableMenuOption(MGR.INPUTS.ACTION_HONK, "ACTION_HONK"));
        elements.Add(new RebindableMenuOption(MGR.INPUTS.ACTION_BEND, "ACTION_BEND"));
        elements.Add(new RebindableMenuOption(MGR.INPUTS.ACTION_FLAP, "ACTION_FLAP"));
        elements.Add(new RebindableMenuOption(MGR.INPUTS.ACTION_ZOOMIN, "ACTION_ZOOMIN"));
        elements.Add(new RebindableMenuOption(MGR.INPUTS.ACTION_ZOOMOUT, "ACTION_ZOOMOUT"));
    }
    
    private void GenerateKeyboardOptions(List<SettingsPadding> elements)
    {
        // Up/Down share ACTION_MOVE_Y and Left/Right share ACTION_MOVE_X, with each direction being
        // one half of that axis.
        elements.Add(new RebindableMenuOption(MGR.INPUTS.ACTION_MOVE_Y, "REBIND_UP", true, AxisRange.Positive));
        elements.Add(new RebindableMenuOption(MGR.INPUTS.ACTION_MOVE_Y, "REBIND_DOWN", true, AxisRange.Negative));
        elements.Add(new RebindableMenuOption(MGR.INPUTS.ACTION_MOVE_X, "REBIND_LEFT", true, AxisRange.Negative));
        elements.Add(new RebindableMenuOption(MGR.INPUTS.ACTION_MOVE_X, "REBIND_RIGHT", true, AxisRange.Positive));
        elements.Add(new SettingsPadding());
        elements.Add(new RebindableMenuOption(MGR.INPUTS.Mouse_Move_Button, "REBIND_MOUSE_MOVE", true));
        elements.Add(new SettingsPadding());
        elements.Add(new RebindableMenuOption(MGR.INPUTS.ACTION_RUN, "ACTION_RUN", true));
        elements.Add(new RebindableMenuOption(MGR.INPUTS.ACTION_GRAB, "ACTION_GRAB", true));
        elements.Add(new RebindableMenuOption(MGR.INPUTS.ACTION_HONK, "ACTION_HONK", true));
        elements.Add(new RebindableMenuOption(MGR.INPUTS.ACTION_BEND, "ACTION_BEND", true));
        elements.Add(new RebindableMenuOption(MGR.INPUTS.ACTION_FLAP, "ACTION_FLAP", true));
        elements.Add(new RebindableMenuOption(MGR.INPUTS.ACTION_ZOOMIN, "ACTION_ZOOMIN", true));
        elements.Add(new RebindableMenuOption(MGR.INPUTS.ACTION_ZOOMOUT, "ACTION_ZOOMOUT", true));
    }

    /// <summary>
    /// Types are matched exactly with GetType, so a subclass not named here falls to the padding
    /// branch and gets no menu slot. For each matched row, the four littleMenu lists and options
    /// grow together, which keeps every index aligned.
    /// </summary>
    private void ProcessElements(List<SettingsPadding> elements)
    {
        this.options = new List<SettingsButton>();
        foreach (SettingsPadding element in elements)
        {
            if (element.GetType() == typeof(RebindableMenuOption))
            {
                RebindableMenuOption rebind = (RebindableMenuOption) element;
                rebind.Initialize(this.settingRebindPrefab, this.settingsUIList.transform);
                // Captured per row so each hover callback reports the index this row gets in
                // options, which is also its littleMenu slot.
                int currentOptionsIndex = this.options.Count;
                rebind.OnSettingHoveredEvent += val => this.OnOptionHovered(currentOptionsIndex, val);
                this.options.Add(rebind);
                // The lambda captures this row, so choosing it starts rebinding exactly this row's
                // action.
                rebind.buttonCommand = () => this.StartToRebind(rebind);
                this.littleMenu.menuCommands.Add(rebind.Select);
                // Rebind rows have no sub-values, so left and right map to Dummy.
                this.littleMenu.subNexts.Add(this.Dummy);
                this.littleMenu.subPreviouses.Add(this.Dummy);
                this.littleMenu.optionsEnabledState.Add(true);
            }
            else if (element.GetType() == typeof(SettingsOption))
            {
                SettingsOption submenu = (SettingsOption) element;
                submenu.Initialize(this.settingOptionPrefab, this.settingsUIList.transform);
                this.littleMenu.menuCommands.Add(submenu.Select);
                // The toggle's own menu handles left and right, which is how Left and Right cycle
                // the stick setting.
                this.littleMenu.subNexts.Add(submenu.Menu.Next);
                this.littleMenu.subPreviouses.Add(submenu.Menu.Previous);
                this.littleMenu.optionsEnabledState.Add(true);
                int currentOptionsIndex = this.options.Count;
                submenu.OnSettingHoveredEvent += val => this.OnOptionHovered(currentOptionsIndex, val);
                this.options.Add(submenu);
            }
            else if (element.GetType() == typeof(SettingsButton))
            {
                SettingsButton button = (SettingsButton) element;
                button.Initialize(this.settingButtonPrefab, this.settingsUIList.transform);
                this.littleMenu.menuCommands.Add(button.Select);
                this.littleMenu.subNexts.Add(this.Dummy);
                this.littleMenu.subPreviouses.Add(this.Dummy);
                this.littleMenu.optionsEnabledState.Add(true);
                int currentOptionsIndex = this.options.Count;
                button.OnSettingHoveredEvent += val => this.OnOptionHovered(currentOptionsIndex, val);
                this.options.Add(button);
            }
            else
                element.Initialize(this.settingPaddingPrefab, this.settingsUIList.transform);
        }
        this.OverwriteSpecificSounds();
    }

    /// <summary>
    /// Checks for the current controller type.
    /// Returns true if the controller has changed.
    /// </summary>
    public bool UpdateControllerType()
    {
        Player player = BaseManager.instance.player;
        Controller controller;
        ControllerText.ControllerGlyphType controllerGlyphType;
        // On the joystick page the stick toggle is synced to the active pad: selection 1 when it
        // uses the right stick, else 0; with no pad the toggle shows 0 and glyphs fall back to the
        // platform default.
        if (this.rebindType == Rebinder.RebindType.Joystick)
        {
            controller = ControllerManager.ActiveJoystick;
            int currentSelection = 0;
            if (controller != null)
            {
                currentSelection = SettingsWardrobe.UseRightStick(controller as Joystick) ? 1 : 0;
                controllerGlyphType = ControllerText.GetControllerType(controller);
            }
            else
            {
                controller = null;
                controllerGlyphType = ControllerText.GetDefaultControllerGlyphForCurrentPlatform();
            }
            _moveStickSetting.Menu.SetCurrentSelection(currentSelection, false);
        }
        else
        {
            // The keyboard page tracks the player's last active keyboard; its glyph type is always
            // keyboard/mouse.
            controller = player.controllers.GetLastActiveController(ControllerType.Keyboard);
            controllerGlyphType = ControllerText.ControllerGlyphType.KeyboardMouse;
        }
        // Example: if the same pad is still active with the same glyph type, nothing is stored and
        // false tells OnActiveJoystickChanged to skip its refresh.
        if (controller == this.controller && controllerGlyphType == this.controllerGlyphType)
            return false;
        this.controller = controller;
        this.controllerGlyphType = controllerGlyphType;
        return true;
    }

    /// <summary>
    /// Each entry starts on row 0 (reset), re-reads the controller and clears _saveOnExit, so the
    /// next exit saves only changes made during this visit.
    /// </summary>
    public override void MenuEnter()
    {
        base.MenuEnter();
        this.littleMenu.SetCurrentSelection(0, true);
        this.UpdateControllerType();
        this._saveOnExit = false;
        if (this.rebindType == Rebinder.RebindType.Joystick)
            this.titleText.ChangeText("REBIND_TITLE");
        else
            this.titleText.ChangeText("REBIND_KEYBOARD_TITLE");
        this.issuePromptText.gameObject.SetActive(false);
        this.RefreshAll();
    }

    /// <summary>
    /// Joystick page: reloads each map the active pad currently has, by its category and layout;
    /// with no pad or no maps it returns early, skipping option resets, the mode reset and the
    /// refresh. The other page loads default keyboard and mouse maps.
    /// </summary>
    public void ResetToDefault()
    {
        Player.ControllerHelper.MapHelper maps = BaseManager.instance.player.controllers.maps;
        if (this.rebindType == Rebinder.RebindType.Joystick)
        {
            Controller activeJoystick = ControllerManager.ActiveJoystick;
            if (!ControllerManager.HasJoystick)
                return;
            // The maps are copied into a new list first, so the loop walks a fixed list while
            // LoadMap replaces the player's maps.
            List<ControllerMap> controllerMapList = new List<ControllerMap>(maps.GetMaps(activeJoystick));
            if (controllerMapList == null || controllerMapList.Count == 0)
                return;
            foreach (ControllerMap controllerMap in controllerMapList)
                maps.LoadMap(activeJoystick.type, activeJoystick.id, controllerMap.categoryId, controllerMap.layoutId);
        }
        else
        {
            // Both devices are reset because the keyboard page binds actions on keyboard and mouse
            // alike.
            maps.LoadDefaultMaps(ControllerType.Keyboard);
            maps.LoadDefaultMaps(ControllerType.Mouse);
        }
        // Each SettingsOption row, or subclass of it, resets its own value; plain buttons are
        // skipped.
        foreach (SettingsButton option in this.options)
        {
            if (option.GetType().IsSubclassOf(typeof(SettingsOption)) || option.GetType() == typeof(SettingsOption))
                ((SettingsOption) option).ResetToDefault();
        }
        // The stick swap is reset only on the pad's page.
        if (this.rebindType == Rebinder.RebindType.Joystick)
        {
            SettingsWardrobe.Instance.SwappedMoveStick.ResetToDefault(this.controller);
        }
        // The default maps load all enabled, so the menu's mode is applied to them again.
        ControllerManager.SetModeUI();
        // Marked so that leaving the page writes the restored maps.
        this._saveOnExit = true;
        this.RefreshAll();
    }

    /// <summary>
    /// With no pad on the joystick page, only the prompt is shown. Otherwise every row becomes
    /// non-interactive and waitingForInput blocks navigation until RenableInputWithDelay undoes
    /// both once the Rebinder reports completion.
    /// </summary>
    public void StartToRebind(RebindableMenuOption rebindableMenuOption)
    {
        if (!ControllerManager.HasJoystick && this.rebindType == Rebinder.RebindType.Joystick)
        {
            this.SetMissingPrompt(this.MISSING_CONTROLLER);
        }
        else
        {
            this.rebindOption = rebindableMenuOption;
            this.timeAtStartRebind = Time.time;
            this.waitingForInput = true;
            for (int index = 0; index < this.options.Count; ++index)
                this.options[index].buttonUI.SetInteractable(false);
            // The joystick page listens on the active pad; the keyboard page passes the keyboard,
            // and Rebinder also starts a mouse listener for that page.
            if (this.rebindType == Rebinder.RebindType.Joystick)
                this.rebinder.StartRebind(rebindableMenuOption, ControllerManager.ActiveJoystick);
            else
                this.rebinder.StartRebind(rebindableMenuOption, BaseManager.instance.player.controllers.Keyboard);
            rebindableMenuOption.StartToRebind();
        }
    }

    /// <summary>
    /// Deletes bindings of the highlighted row's action on the cached controller; with no selection
    /// or no cached controller it returns without refreshing. On rows that are not rebind rows it
    /// only refreshes.
    /// </summary>
    public void ClearSelectedAction()
    {
        if (this.littleMenu.currentSelection == -1)
            return;
        if (this.controller == null)
            return;
        RebindableMenuOption option = this.options[this.littleMenu.currentSelection] as RebindableMenuOption;
        if (option != null)
        {
            // axisRange limits deletion to one half on keyboard direction rows: clearing Up
            // (Positive) removes only Positive bindings of ACTION_MOVE_Y, leaving Down bound.
            this.rebinder.ClearAction(this.controller, option.action, option.axisRange);
            this._saveOnExit = true;
            if (!string.IsNullOrWhiteSpace(this.SFXRebindClear))
                AudioManager.TriggerOneShotEvent(this.SFXRebindClear);
        }
        this.RefreshAll();
    }

    /// <summary>
    /// Rebinder calls this with true after input is mapped and false after a stop, timeout or
    /// disconnect; either way input comes back after the delay.
    /// </summary>
    public void OnRebindComplete(bool successfulRebind)
    {
        // Or-assigned so that a failed attempt never clears a change made earlier in this visit.
        this._saveOnExit |= successfulRebind;
        if (successfulRebind)
        {
            if (!string.IsNullOrWhiteSpace(this.SFXRebindSuccess))
                AudioManager.TriggerOneShotEvent(this.SFXRebindSuccess);
        }
        else if (!string.IsNullOrWhiteSpace(this.SFXRebindFail))
            AudioManager.TriggerOneShotEvent(this.SFXRebindFail);
        this.StartCoroutine(this.RenableInputWithDelay());
        this.RefreshAll();
    }

    /// <summary>
    /// Waits 0.1 seconds by default in real time, so the wait still elapses when the time scale is
    /// zero; then navigation and every row's interactivity are restored.
    /// </summary>
    private IEnumerator RenableInputWithDelay(float delay = 0.1f)
    {
        yield return new WaitForSecondsRealtime(delay);
        this.waitingForInput = false;
        for (int index = 0; index < this.options.Count; ++index)
            this.options[index].buttonUI.SetInteractable(true);
    }

    /// <summary>
    /// Applies the toggle only to a cached joystick on the joystick page. Example: choosing index 1
    /// stores 1 for that pad, applies it, marks the page for saving and removes Default-map
    /// bindings that overlap the chosen stick map.
    /// </summary>
    private void OnStickSelectionChange()
    {
        if (this.rebindType != Rebinder.RebindType.Joystick || this.controller == null || this.controller.type != ControllerType.Joystick)
            return;
        int currentSelection = this._moveStickSetting.Menu.currentSelection;
        SettingsWardrobe.Instance.SwappedMoveStick.SetValue(this.controller, currentSelection);
        SettingsWardrobe.Instance.SwappedMoveStick.ManualApply();
        this._saveOnExit = true;
        this.RemoveStickConflicts();
    }

    /// <summary>
    /// Asks Rebinder to use stick category 10 when the pad uses the right stick and 9 otherwise;
    /// refreshes only if Rebinder reports that bindings were deleted.
    /// </summary>
    public void RemoveStickConflicts()
    {
        if (this.controller == null || this.controller.type != ControllerType.Joystick)
            return;
        bool conflictsRemoved = false;
        bool useRightStick = SettingsWardrobe.UseRightStick(controller as Joystick);
        if (useRightStick)
        {
            conflictsRemoved |= this.rebinder.RemoveStickConflicts(10, this.controller);
        }
        else if (!useRightStick)
        {
            conflictsRemoved |= this.rebinder.RemoveStickConflicts(9, this.controller);
        }
        if (!conflictsRemoved)
            return;
        this.RefreshAll();
    }

    /// <summary>
    /// After the base refresh, the issue prompt is hidden only when every rebind row is bound and
    /// the page is not a joystick page without a pad; otherwise a prompt already showing stays.
    /// </summary>
    public override void RefreshAll()
    {
        base.RefreshAll();
        if (this.CheckForMissingRebinds() || this.rebindType == Rebinder.RebindType.Joystick && !ControllerManager.HasJoystick)
            return;
        this.issuePromptText.gameObject.SetActive(false);
    }

    /// <summary>
    /// Subscribed in OnEnable only on the joystick page; re-reads the active pad and refreshes only
    /// when UpdateControllerType reports a change.
    /// </summary>
    public void OnActiveJoystickChanged(Controller newController)
    {
        if (this.UpdateControllerType())
            this.RefreshAll();
    }

    /// <summary>
    /// Rebinder raises this when a reserved button is pressed during listening; only the fail sound
    /// plays, and listening continues.
    /// </summary>
    private void OnDisallowedRebindElement()
    {
        if (string.IsNullOrWhiteSpace(this.SFXRebindFail))
            return;
        AudioManager.TriggerOneShotEvent(this.SFXRebindFail);
    }

    /// <summary>
    /// The prompt stays visible until RefreshAll, MenuEnter or a successful exit hides it.
    /// </summary>
    public void SetMissingPrompt(string locString)
    {
        this.issuePromptText.ChangeText(locString);
        this.issuePromptText.gameObject.SetActive(true);
    }

    /// <summary>
    /// Exits this page, then hands control back to the settings menu, which OnEnable hid when this
    /// page opened.
    /// </summary>
    public void BackToOptions()
    {
        this.MenuExit();
        this.settingsMenu.ActivateFromRebind();
    }

    /// <summary>
    /// Command of the BACK row; the Back and Esc inputs use the overload with sound.
    /// </summary>
    public void TryGoingBack()
    {
        this.TryGoingBack(false);
    }

    /// <summary>
    /// Leaving is allowed when no rebind row is unbound, or on the joystick page with no pad;
    /// otherwise the missing-binding prompt appears and the page stays open.
    /// </summary>
    public void TryGoingBack(bool withSound)
    {
        if (!this.CheckForMissingRebinds() || !ControllerManager.HasJoystick && this.rebindType == Rebinder.RebindType.Joystick)
        {
            if (this._saveOnExit)
            {
                // The joystick page saves the active pad's maps and stick setting, then reloads
                // all joystick data; when the joystick page has no pad, this falls to the else
                // branch and saves keyboard and mouse data.
                if (this.rebindType == Rebinder.RebindType.Joystick && ControllerManager.HasJoystick)
                {
                    RebindDataManager.Save(ControllerManager.ActiveJoystick);
                    SettingsWardrobe.Instance.SwappedMoveStick.Save();
                    RebindDataManager.LoadAll(ControllerType.Joystick);
                }
                else
                {
                    RebindDataManager.Save(ControllerType.Mouse);
                    RebindDataManager.Save(ControllerType.Keyboard);
                }
            }
            this.BackToOptions();
            this.issuePromptText.gameObject.SetActive(false);
            // The exit sound plays only when requested and an event path is set.
            if (string.IsNullOrEmpty(this.exitMenuSound) | !withSound)
                return;
            AudioManager.TriggerOneShotEvent(this.exitMenuSound);
        }
        else
            this.SetMissingPrompt(this.MISSING_REBIND);
    }

    /// <summary>
    /// Returns true at the first rebind row whose HasMaps is false; other row types are ignored, so
    /// a page without rebind rows returns false.
    /// </summary>
    private bool CheckForMissingRebinds()
    {
        for (int index = 0; index < this.options.Count; ++index)
        {
            RebindableMenuOption option = this.options[index] as RebindableMenuOption;
            if (option != null && !option.HasMaps())
                return true;
        }
        return false;
    }

    /// <summary>
    /// Not blocked by waitingForInput; these cycle the highlighted row's sub-value, which is Dummy
    /// on every row except the stick toggle.
    /// </summary>
    public override void Left() { this.littleMenu.SubPrevious(); }
    public override void Right() { this.littleMenu.SubNext(); }
    public override void Up()
    {
        if (this.waitingForInput)
            return;
        this.littleMenu.Previous();
    }

    public override void Down()
    {
        if (this.waitingForInput)
            return;
        this.littleMenu.Next();
    }

    public override void Accept()
    {
        if (this.waitingForInput)
            return;
        this.littleMenu.Select();
    }

    public override void Back()
    {
        if (this.waitingForInput)
            return;
        this.TryGoingBack(true);
    }

    /// <summary>
    /// Clear-binding input: ignored while listening, and on the joystick page without a pad it
    /// shows the missing-controller prompt instead.
    /// </summary>
    public override void Tertiary()
    {
        if (this.waitingForInput)
            return;
        if (!ControllerManager.HasJoystick && this.rebindType == Rebinder.RebindType.Joystick)
        {
            this.SetMissingPrompt(this.MISSING_CONTROLLER);
        }
        else
        {
            this.ClearSelectedAction();
        }
    }

    /// <summary>
    /// Takes the same path as Back, including the waitingForInput check and the exit sound.
    /// </summary>
    public override void Esc()
    {
        this.Back();
    }

    /// <summary>
    /// Registers for menu input and hides the settings menu; only the joystick page listens for
    /// active-pad changes, and OnDisable undoes both subscriptions.
    /// </summary>
    public void OnEnable()
    {
        this.gameObject.SetActive(true);
        UIInputManager.Subscribe(this);
        this.settingsMenu.gameObject.SetActive(false);
        if (this.rebindType != Rebinder.RebindType.Joystick)
            return;
        ControllerManager.JoystickChangedEvent += this.OnActiveJoystickChanged;
    }

    public void OnDisable()
    {
        UIInputManager.Unsubscribe(this);
        if (this.rebindType != Rebinder.RebindType.Joystick)
            return;
        ControllerManager.JoystickChangedEvent -= this.OnActiveJoystickChanged;
    }
}
