using System;
using System.Collections.Generic;
using FMODUnity;
using UnityEngine;

/// <summary>
/// A list of selectable options: one command per option, with the highlight element, the left/right
/// commands and the enabled state at the same index. Lists that are shorter than menuCommands count
/// the missing options as enabled, with no highlight and no left/right command.
/// </summary>
[Serializable]
public class LittleMenu {
    public delegate void MenuCommand();

    public List<MenuCommand> menuCommands = new List<MenuCommand>();
    public List<MenuCommand> subNexts = new List<MenuCommand>();
    public List<MenuCommand> subPreviouses = new List<MenuCommand>();
    public List<bool> optionsEnabledState = new List<bool>();
    public List<GameObject> highlightElements = new List<GameObject>();

    /// <summary>
    /// Called after every change of selection.
    /// </summary>
    public MenuCommand onSelectionChange;

    /// <summary>
    /// Index of the selected option; -1 means none. Setting it directly fires nothing.
    /// </summary>
    public int currentSelection = -1;

    /// <summary>
    /// Past either end, Next and Previous go round to the other end instead of stopping.
    /// </summary>
    public bool wrapSelection;

    /// <summary>
    /// FMOD event played when the player moves the selection.
    /// </summary>
    [EventRef]
    public string selectionChangeSound;

    /// <summary>
    /// Plays the selection sound and tells the listeners.
    /// </summary>
    public void OnSelectionChange() {
        if (!string.IsNullOrEmpty(this.selectionChangeSound)) {
            RuntimeManager.PlayOneShot(this.selectionChangeSound);
        }
        if (this.onSelectionChange != null) {
            this.onSelectionChange();
        }
    }

    /// <summary>
    /// Selects an option without the sound; listeners are told, and the highlights are updated when
    /// asked.
    /// </summary>
    public void SetCurrentSelection(int selection, bool updateHighlights) {
        this.currentSelection = selection;
        if (updateHighlights) {
            this.UpdateHighlights();
        }
        if (this.onSelectionChange != null) {
            this.onSelectionChange();
        }
    }

    public void Next() {
        this.Move(1);
    }

    public void Previous() {
        this.Move(-1);
    }

    /// <summary>
    /// Steps over disabled options. At an end without wrapping, or when no other option is enabled,
    /// the selection stays.
    /// </summary>
    private void Move(int step) {
        int count = this.menuCommands.Count;
        int index = this.currentSelection;
        for (int tries = 0; tries < count; tries++) {
            index += step;
            if (index < 0 || index >= count) {
                if (!this.wrapSelection) {
                    // From no selection, the first step still lands on an end.
                    if (this.currentSelection >= 0) {
                        return;
                    }
                }
                index = index < 0 ? count - 1 : 0;
            }
            if (this.IsEnabled(index)) {
                if (index != this.currentSelection) {
                    this.currentSelection = index;
                    this.UpdateHighlights();
                    this.OnSelectionChange();
                }
                return;
            }
        }
    }

    private bool IsEnabled(int index) {
        return index >= this.optionsEnabledState.Count || this.optionsEnabledState[index];
    }

    /// <summary>
    /// Runs the selected option's command, if it is enabled.
    /// </summary>
    public void Select() {
        int i = this.currentSelection;
        if (i >= 0 && i < this.menuCommands.Count && this.IsEnabled(i) && this.menuCommands[i] != null) {
            this.menuCommands[i]();
        }
    }

    /// <summary>
    /// Right on the selected row, such as the next value of a setting.
    /// </summary>
    public void SubNext() {
        Run(this.subNexts, this.currentSelection);
    }

    public void SubPrevious() {
        Run(this.subPreviouses, this.currentSelection);
    }

    private static void Run(List<MenuCommand> commands, int index) {
        if (index >= 0 && index < commands.Count && commands[index] != null) {
            commands[index]();
        }
    }

    /// <summary>
    /// Only the selected option's highlight element is active.
    /// </summary>
    public void UpdateHighlights() {
        for (int i = 0; i < this.highlightElements.Count; i++) {
            if (this.highlightElements[i] != null) {
                this.highlightElements[i].SetActive(i == this.currentSelection);
            }
        }
    }
}
