/*
 * Lets the player pick one of three save slots to erase, or go back. Commands 0–2 pick slots 0–2
 * and command 3 returns to the save menu. Activate refreshes the three slot labels and preselects
 * command 3. Each selection change updates an integer on the save menu's eraser animator, and
 * picking a slot that has a file hands control to EraseConfirmMenu. Enabling subscribes to UI
 * input and disabling unsubscribes.
 */
using FMODUnity;
using UnityEngine;

public class EraseSelectMenu : MonoBehaviour, IMenuScreen, IMenuMouseable {
    public LittleMenu littleMenu;
    public LittleMenu mouseableLittleMenu => this.littleMenu;

    private bool initialized;
    /// <summary>
    /// Holds the last non-negative selection index, so the animator keeps a valid value when the
    /// selection goes negative.
    /// </summary>
    private int lastValidEraseParamValue;
    private const string paramEraseSelection = "EraseSelection";

    #region Labels
    [Header("labels")]
    public LocalizedText eraseText1;
    public LocalizedText eraseText2;
    public LocalizedText eraseText3;
    private const string SAVE_ERASESELECT = "SAVE_ERASESELECT";
    #endregion

    public void Initialize() {
        if (this.littleMenu == null) {
            this.littleMenu = new LittleMenu();
        } else {
            this.littleMenu.menuCommands.Clear();
            this.littleMenu.onSelectionChange = null;
        }

        this.littleMenu.menuCommands.Add(this.PickSlot1);
        this.littleMenu.menuCommands.Add(this.PickSlot2);
        this.littleMenu.menuCommands.Add(this.PickSlot3);
        this.littleMenu.menuCommands.Add(this.GoToSaveMenu);
        // Refresh runs on every selection change to keep the eraser animator in step with the
        // selection.
        this.littleMenu.onSelectionChange = this.Refresh;
        this.initialized = true;
    }

    public void Activate() {
        if(!this.initialized) {
            this.Initialize();
        }

        this.RefreshLabel(this.eraseText1, 0);
        this.RefreshLabel(this.eraseText2, 1);
        this.RefreshLabel(this.eraseText3, 2);

        this.littleMenu.SetCurrentSelection(3, true);
        this.enabled = true;
    }

    // sends info to the eraseSelection parameter in the save menu animator about which little bin to animate
    private void Refresh() {
        // A negative selection leaves the last valid index in place; for example, moving from
        // index 2 to -1 keeps sending 2.
        if (this.littleMenu.currentSelection >= 0) {
            this.lastValidEraseParamValue = this.littleMenu.currentSelection;
        }
        int newEraseParamValue = this.lastValidEraseParamValue;
        MainMenuBase.instance.saveMenu.eraserAnimator.SetInteger(paramEraseSelection, newEraseParamValue);
    }

    public void GoToSaveMenu() {
        this.enabled = false;
        MainMenuBase.instance.saveMenu.Activate(3);
    }

    public void GoToEraseConfirmMenu() {
        this.enabled = false;
    }

    public void PickSlot1() {
        this.PickSlot(0);
    }

    public void PickSlot2() {
        this.PickSlot(1);
    }

    public void PickSlot3() {
        this.PickSlot(2);
    }

    public void PickSlot(int slot) {
        // A slot without a save file does nothing, and this menu stays active.
        if (SaveManager.DoesFileExist(slot)) {
            this.enabled = false;
            MainMenuBase.instance.eraseConfirmMenu.Activate(slot);
        }
    }

    #region Labels
    public void RefreshLabel(LocalizedText text, int slot)
    {
        // An existing save shows the localized erase prompt with the slot's time description on a
        // new line; an empty slot shows the localized empty-slot text.
        string localBase;
        if (SaveManager.DoesFileExist(slot))
        {
            localBase = LocalizationManager.GetLocalizedValue(SAVE_ERASESELECT) + "\n " + SaveMenu.GetTimeDescription(slot);
        }
        else
        {
            localBase = LocalizationManager.GetLocalizedValue(SaveMenu.empty);
        }
        string transfered = LocalizationManager.GetTransferedText(localBase, text.text);
        text.ChangeText(transfered, false, true);
    }
    #endregion

    #region UIInputControl
    /// <summary>
    /// Left and Right step through the four commands; Up and Down are ignored.
    /// </summary>
    public void Left() {
        littleMenu.Previous();
    }

    public void Right() {
        littleMenu.Next();
    }

    public void Up() {
    }

    public void Down() {
    }

    public void Accept() {
        littleMenu.Select();
    }

    public void Back() {
        GoToSaveMenu();
    }

    public void Tertiary() {
    }

    public void Pause() {
    }

    public void Goals() {
    }

    /// <summary>
    /// Escape behaves like Back and returns to the save menu.
    /// </summary>
    public void Esc() {
        Back();
    }

    public void OnEnable() {
        if (!initialized) {
            Initialize();
        }
        UIInputManager.Subscribe(this);
    }

    public void OnDisable() {
        UIInputManager.Unsubscribe(this);
    }
    #endregion
}
