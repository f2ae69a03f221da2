using System;
using UnityEngine;

/// <summary>
/// View of one menu row: a label, a highlight and an optional clickable area. A click sends 0
/// through OnButtonClickEvent (SettingUI's arrows send -1 and +1).
/// </summary>
public class ButtonUI : MonoBehaviour
{
    public LocalizedText labelText;
    /// <summary>
    /// Shown while the row is highlighted.
    /// </summary>
    public GameObject highlightElement;
    /// <summary>
    /// Clicking it confirms the row; hovering it reports through OnButtonHoverChangedEvent.
    /// </summary>
    public MouseableButton mouseButton;

    public Action<int> OnButtonClickEvent;
    public Action<bool> OnButtonHoverChangedEvent;

    private bool highlighted;

    public void Initialize(string label)
    {
        this.SetLabel(label);
        this.SetHighlight(false, true);
    }

    public void SetLabel(string label)
    {
        if (this.labelText != null)
            this.labelText.ChangeText(label);
    }

    /// <summary>
    /// There is no highlight animation here, so instant changes nothing.
    /// </summary>
    public void SetHighlight(bool active, bool instant)
    {
        this.highlighted = active;
        this.Refresh();
    }

    public virtual void SetInteractable(bool state)
    {
        if (this.mouseButton)
            this.mouseButton.SetInteractable(state);
    }

    /// <summary>
    /// Shows the highlight element when the row is highlighted.
    /// </summary>
    public virtual void Refresh()
    {
        if (this.highlightElement)
            this.highlightElement.SetActive(this.highlighted);
    }

    protected virtual void OnEnable()
    {
        if (this.mouseButton)
        {
            this.mouseButton.OnClickEvent += this.OnClick;
            this.mouseButton.OnHoverChangeEvent += this.OnHover;
        }
    }

    protected virtual void OnDisable()
    {
        if (this.mouseButton)
        {
            this.mouseButton.OnClickEvent -= this.OnClick;
            this.mouseButton.OnHoverChangeEvent -= this.OnHover;
        }
    }

    private void OnClick()
    {
        if (this.isActiveAndEnabled && this.OnButtonClickEvent != null)
            this.OnButtonClickEvent(0);
    }

    private void OnHover(bool isHovering)
    {
        if (this.OnButtonHoverChangedEvent != null)
            this.OnButtonHoverChangedEvent(isHovering);
    }
}
