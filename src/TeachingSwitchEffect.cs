using TMPro;
using UnityEngine;

/// <summary>
/// A teaching text shown to the player on its object's text; textKey is the localisation key, or the
/// ready text. Its button tags are filled in with the glyphs of the controller in use, again when
/// textKey or the glyphs change.
/// </summary>
public class TeachingSwitchEffect : MonoBehaviour
{
    public string textKey = "";
    string shownKey;
    TMP_Text text;

    void Awake()
    {
        text = GetComponent<TMP_Text>();
    }

    void OnEnable()
    {
        ControllerText.onControllerGlyphChange += Show;
    }

    void OnDisable()
    {
        ControllerText.onControllerGlyphChange -= Show;
    }

    void Update()
    {
        if (textKey != shownKey)
        {
            Show();
        }
    }

    void Show()
    {
        shownKey = textKey;
        text.text = ControllerText.FillInTags(LocalizationManager.GetLocalizedValue(textKey));
    }
}
