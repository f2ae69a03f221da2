using TMPro;
using UnityEngine;

/// <summary>
/// Shows the current language's text for a key, through the TMP_Text on the same object when
/// there is one, and shows it again when the language changes.
/// </summary>
public class LocalizedText : MonoBehaviour
{
    [SerializeField]
    private string key;
    /// <summary>
    /// Shows keys as they are, such as numbers or resolutions.
    /// </summary>
    public bool dontLocalize;
    /// <summary>
    /// Keeps the text's formatting tags even when it is not localized.
    /// </summary>
    public bool specialCaseTransfer;

    private string shownText;
    private bool localized;
    private bool transferred;

    public string text
    {
        get
        {
            if (this.shownText != null)
                return this.shownText;
            TMP_Text textMesh = this.GetComponent<TMP_Text>();
            return textMesh != null ? textMesh.text : "";
        }
    }

    private void Start()
    {
        if (this.shownText == null && !string.IsNullOrEmpty(this.key))
            this.ChangeText(this.key);
    }

    private void OnEnable()
    {
        LocalizationManager.onLanguageChanged += this.OnLanguageChanged;
    }

    private void OnDisable()
    {
        LocalizationManager.onLanguageChanged -= this.OnLanguageChanged;
    }

    private void OnLanguageChanged()
    {
        if (this.localized)
            this.ChangeText(this.key, true, this.transferred);
    }

    public void ChangeText(string newKey)
    {
        this.ChangeText(newKey, !this.dontLocalize, !this.dontLocalize || this.specialCaseTransfer);
    }

    /// <summary>
    /// Shows newText, looked up as a key when localize is set. With transfer, the formatting tags
    /// that start the current text are kept in front of it.
    /// </summary>
    public void ChangeText(string newText, bool localize, bool transfer)
    {
        this.key = newText;
        this.localized = localize;
        this.transferred = transfer;
        string value = localize ? LocalizationManager.GetLocalizedValue(newText) : newText;
        if (transfer)
            value = LocalizationManager.GetTransferedText(value, this.text);
        this.shownText = value;
        TMP_Text textMesh = this.GetComponent<TMP_Text>();
        if (textMesh != null)
            textMesh.text = value;
    }
}
