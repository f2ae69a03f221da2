using System;
using UnityEngine;

/// <summary>
/// A spot the mouse can hover and click. There is no pointer system here, so whatever plays the
/// mouse calls Hover and Click. A click also selects and runs option menuIndex of the nearest
/// IMenuMouseable at or above this object, such as a BackButton or RemapButton.
/// </summary>
public class MouseableButton : MonoBehaviour
{
    /// <summary>
    /// Set for arrows, where holding the mouse button would repeat the click.
    /// </summary>
    public bool RepeatClick;
    public int menuIndex;

    public Action OnClickEvent;
    public Action<bool> OnHoverChangeEvent;

    private bool interactable = true;

    public void SetInteractable(bool state)
    {
        this.interactable = state;
    }

    public void Click()
    {
        if (!this.interactable || !this.isActiveAndEnabled)
            return;
        if (this.OnClickEvent != null)
            this.OnClickEvent();
        LittleMenu menu = this.GetMenu();
        if (menu != null)
        {
            menu.currentSelection = this.menuIndex;
            menu.Select();
        }
    }

    public void Hover(bool isHovering)
    {
        if (!this.interactable || !this.isActiveAndEnabled)
            return;
        if (this.OnHoverChangeEvent != null)
            this.OnHoverChangeEvent(isHovering);
        LittleMenu menu = this.GetMenu();
        if (menu != null && isHovering && menu.currentSelection != this.menuIndex)
            menu.SetCurrentSelection(this.menuIndex, true);
    }

    private LittleMenu GetMenu()
    {
        IMenuMouseable mouseable = this.GetComponentInParent<IMenuMouseable>();
        return mouseable != null ? mouseable.mouseableLittleMenu : null;
    }
}
