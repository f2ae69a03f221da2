/*
 * Two-option confirmation for erasing one save slot: entry 0 deletes the remembered slot's file
 * and entry 1 returns to the save menu. Activate stores the slot and preselects the back option.
 * Enabling shows the menu text and subscribes to UI input, and disabling hides the text and
 * unsubscribes, so each exit disables this component before it activates the save menu.
 */
using UnityEngine;

public class EraseConfirmMenu : MonoBehaviour, IMenuScreen, IMenuMouseable {
    public LittleMenu littleMenu;
    public LittleMenu mouseableLittleMenu => this.littleMenu;

    public Transform menuText;

    [Header("Highlight Elements")]
    public GameObject confirmElement;
    public GameObject backElement;

    private bool initialized;

    private int currentSlot;

    public void Initialize() {
        // A reused menu has its commands and selection callback cleared before the two entries are
        // added.
        if (this.littleMenu == null) {
            this.littleMenu = new LittleMenu();
        } else {
            this.littleMenu.menuCommands.Clear();
            this.littleMenu.onSelectionChange = null;
        }

        this.littleMenu.menuCommands.Add(this.Erase);
        this.littleMenu.highlightElements.Add(this.confirmElement);
        this.littleMenu.menuCommands.Add(this.BackOut);
        this.littleMenu.highlightElements.Add(this.backElement);
        this.initialized = true;
    }

    public void Activate(int currentSlot) {
        if (!this.initialized) {
            this.Initialize();
        }
        this.currentSlot = currentSlot;

        // Preselects index 1, the back option, so an immediate confirm does not erase anything.
        this.littleMenu.SetCurrentSelection(1, true);
        this.enabled = true;
    }

    public void BackOut() {
        this.enabled = false;
        // Returns with 3, the same value EraseSelectMenu passes when it leaves, while Erase passes
        // the erased slot.
        MainMenuBase.instance.saveMenu.Activate(3);
    }

    public void Erase() {
        SaveManager.DeleteSaveFile(this.currentSlot);
        this.enabled = false;
        MainMenuBase.instance.saveMenu.Activate(this.currentSlot);
    }

    #region UIInputControl
    public void Left() {
    }

    public void Right() {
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
        this.BackOut();
    }

    public void Tertiary() {
    }

    public void Pause() {
    }

    public void Goals() {
    }

    public void Esc() {
    }

    public void OnEnable() {
        if(!this.initialized) {
            this.Initialize();
        }

        this.menuText.gameObject.SetActive(true);
        UIInputManager.Subscribe(this);
    }

    public void OnDisable() {
        this.menuText.gameObject.SetActive(false);
        UIInputManager.Unsubscribe(this);
    }
    #endregion
}
