/*
 * Lists three save slots through LittleMenu. On first use, Activate builds the commands. It then
 * labels each slot with its last save time or the empty key, registers itself as the current
 * screen, selects the requested index and enables itself, so that OnEnable subscribes it to UI
 * input. Each way out, through picking a slot, the erase menu or the main menu, disables the
 * component, which unsubscribes it.
 */
using UnityEngine;

/// <summary>
/// Save slot picker. Selections 0 to 2 load slots 0 to 2 and start the game, selection 3 opens the
/// erase menu, and Back returns to the main menu.
/// </summary>
public class SaveMenu : MonoBehaviour, IMenuScreen, IMenuMouseable {
    /// <summary>
    /// Localisation key shown for a slot with no save.
    /// </summary>
    public static string empty = "SAVE_EMPTY";

    public LittleMenu littleMenu = new LittleMenu();
    public LittleMenu mouseableLittleMenu => this.littleMenu;

    public Animator eraserAnimator;

    [Header("labels")]
    public LocalizedText[] slotTexts = new LocalizedText[3];

    [Header("Highlight Elements")]
    public GameObject[] highlightElements = new GameObject[0];

    private bool initialized;

    /// <summary>
    /// The four commands and the highlight array are added in the same order, so highlightElements
    /// needs one object per selection index; the lambdas capture the fixed slot numbers 0, 1 and 2.
    /// </summary>
    public void Initialize() {
        this.littleMenu.menuCommands.Clear();
        this.littleMenu.menuCommands.Add(() => this.PickSlot(0));
        this.littleMenu.menuCommands.Add(() => this.PickSlot(1));
        this.littleMenu.menuCommands.Add(() => this.PickSlot(2));
        this.littleMenu.menuCommands.Add(this.GoToEraseSelectMenu);
        this.littleMenu.highlightElements.Clear();
        this.littleMenu.highlightElements.AddRange(this.highlightElements);
        this.initialized = true;
    }

    public void Activate(int selection) {
        if (!this.initialized) {
            this.Initialize();
        }
        // Loops over slotTexts rather than the commands, so its length sets how many slots are
        // checked; a null entry skips only the label, and its file is still tested.
        for (int slot = 0; slot < this.slotTexts.Length; slot++) {
            bool exists = SaveManager.DoesFileExist(slot);
            if (this.slotTexts[slot] != null) {
                this.slotTexts[slot].ChangeText(exists ? GetTimeDescription(slot) : empty, !exists, true);
            }
        }
        MainMenuBase.SetCurrentScreen(this);
        this.littleMenu.SetCurrentSelection(selection, true);
        this.enabled = true;
    }

    /// <summary>
    /// When the slot was last saved.
    /// </summary>
    public static string GetTimeDescription(int slot) {
        // Shows year-month-day and 24-hour hours and minutes, without seconds.
        return SaveManager.GetDateTime(slot).ToString("yyyy-MM-dd HH:mm");
    }

    public void PickSlot(int slot) {
        Loading.LoadGame(slot);
        // Disabling after the load call stops this menu from taking further input.
        this.enabled = false;
    }

    public void GoToEraseSelectMenu() {
        this.enabled = false;
        MainMenuBase.instance.eraseSelectMenu.Activate();
    }

    public void GoToMainMenu() {
        this.enabled = false;
        MainMenuBase.instance.mainMenu.Activate();
    }

    #region UIInputControl
    public void Left() {
        this.littleMenu.Previous();
    }

    public void Right() {
        this.littleMenu.Next();
    }

    public void Up() {
        this.littleMenu.Previous();
    }

    public void Down() {
        this.littleMenu.Next();
    }

    public void Accept() {
        this.littleMenu.Select();
    }

    public void Back() {
        this.GoToMainMenu();
    }

    public void Tertiary() {
    }

    public void Pause() {
    }

    public void Goals() {
    }

    public void Esc() {
        this.Back();
    }

    public void OnEnable() {
        UIInputManager.Subscribe(this);
    }

    public void OnDisable() {
        UIInputManager.Unsubscribe(this);
    }
    #endregion
}
