using System.Collections.Generic;
using FMODUnity;
using UnityEngine;

/// <summary>
/// Base of the list menus built from settings rows (SettingsMenu, RebindMenu). Up/Down move
/// through the rows, Left/Right change the selected row, Accept runs it and Back or Esc leave.
/// The menu gets input while it is enabled: each subclass subscribes to UIInputManager in its
/// OnEnable and unsubscribes in its OnDisable, so MenuEnter and MenuExit switch it on and off.
/// </summary>
public abstract class Menu : MonoBehaviour, IMenuScreen
{
    public LittleMenu littleMenu;
    /// <summary>
    /// Parent of the rows.
    /// </summary>
    public UIList settingsUIList;
    /// <summary>
    /// Row prefabs: a ButtonUI for buttons, anything for padding.
    /// </summary>
    public GameObject settingButtonPrefab;
    public GameObject settingPaddingPrefab;
    /// <summary>
    /// FMOD event played when a row changes selection; it overrides the LittleMenu's own sound.
    /// </summary>
    [EventRef]
    public string moveSound;
    [EventRef]
    public string exitMenuSound;
    public LocalizedText titleText;

    protected bool initialized;
    /// <summary>
    /// The selectable rows, in the order of littleMenu's commands; padding rows are not in it.
    /// </summary>
    protected List<SettingsButton> options = new List<SettingsButton>();

    /// <summary>
    /// Builds the rows once.
    /// </summary>
    protected virtual void Initialize()
    {
        if (this.littleMenu == null)
            this.littleMenu = new LittleMenu();
        this.BuildRows(this.GenerateMenuOptions(), null);
        this.littleMenu.onSelectionChange += this.UpdateHighlight;
        this.initialized = true;
    }

    /// <summary>
    /// The rows of the menu, top to bottom.
    /// </summary>
    protected virtual List<SettingsPadding> GenerateMenuOptions()
    {
        return new List<SettingsPadding>();
    }

    /// <summary>
    /// Creates each row under settingsUIList and adds every option or button to options and to
    /// littleMenu, with its left/right commands.
    /// </summary>
    protected void BuildRows(List<SettingsPadding> elements, GameObject optionPrefab)
    {
        this.options = new List<SettingsButton>();
        Transform parent = this.settingsUIList != null ? this.settingsUIList.transform : this.transform;
        foreach (SettingsPadding element in elements)
        {
            SettingsOption option = element as SettingsOption;
            SettingsButton button = element as SettingsButton;
            if (button == null)
            {
                element.Initialize(this.settingPaddingPrefab, parent);
                continue;
            }
            if (option != null)
            {
                option.Initialize(optionPrefab, parent);
                this.littleMenu.subNexts.Add(option.Menu.Next);
                this.littleMenu.subPreviouses.Add(option.Menu.Previous);
            }
            else
            {
                button.Initialize(this.settingButtonPrefab, parent);
                this.littleMenu.subNexts.Add(this.Dummy);
                this.littleMenu.subPreviouses.Add(this.Dummy);
            }
            this.littleMenu.menuCommands.Add(button.Select);
            this.littleMenu.optionsEnabledState.Add(true);
            int index = this.options.Count;
            button.OnSettingHoveredEvent += val => this.OnOptionHovered(index, val);
            this.options.Add(button);
        }
        this.OverwriteSpecificSounds();
    }

    /// <summary>
    /// Opens the menu, building it first if needed.
    /// </summary>
    public virtual void MenuEnter()
    {
        if (!this.initialized)
            this.Initialize();
        this.gameObject.SetActive(true);
        this.enabled = true;
    }

    /// <summary>
    /// Redraws every row and the highlight.
    /// </summary>
    public virtual void RefreshAll()
    {
        foreach (SettingsButton option in this.options)
            option.Refresh();
        this.UpdateHighlight();
    }

    /// <summary>
    /// Closes the menu; it gets no more input.
    /// </summary>
    public void MenuExit()
    {
        this.enabled = false;
    }

    /// <summary>
    /// Gives the menu's own move sound to its LittleMenu, when one is set.
    /// </summary>
    protected void OverwriteSpecificSounds()
    {
        if (!string.IsNullOrEmpty(this.moveSound))
            this.littleMenu.selectionChangeSound = this.moveSound;
    }

    /// <summary>
    /// Does nothing: the left/right command of rows that have none.
    /// </summary>
    protected void Dummy()
    {
    }

    /// <summary>
    /// Highlights the selected row only.
    /// </summary>
    protected void UpdateHighlight()
    {
        for (int i = 0; i < this.options.Count; i++)
            this.options[i].SetHighlight(i == this.littleMenu.currentSelection);
    }

    /// <summary>
    /// Hovering a row with the mouse selects it.
    /// </summary>
    protected void OnOptionHovered(int index, bool hovered)
    {
        if (hovered && index != this.littleMenu.currentSelection)
        {
            this.littleMenu.currentSelection = index;
            this.littleMenu.OnSelectionChange();
        }
    }

    #region UIInputControl
    public virtual void Left() { this.littleMenu.SubPrevious(); }
    public virtual void Right() { this.littleMenu.SubNext(); }
    public virtual void Up() { this.littleMenu.Previous(); }
    public virtual void Down() { this.littleMenu.Next(); }
    public virtual void Accept() { this.littleMenu.Select(); }
    public virtual void Back() { this.MenuExit(); }
    public virtual void Tertiary() { }
    public void Pause() { }
    public void Goals() { }
    public virtual void Esc() { this.Back(); }
    #endregion
}
