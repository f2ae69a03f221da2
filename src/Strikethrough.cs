using TMPro;
using UnityEngine;

/// <summary>
/// A line drawn through a text: Refresh sizes it to the text's length and hides it when the text
/// is empty.
/// </summary>
public class Strikethrough : MonoBehaviour
{
    public TMP_Text text;
    public Transform line;
    public float widthPerCharacter = 0.1f;

    public void Refresh()
    {
        if (this.text == null || this.line == null)
            return;
        this.text.ForceMeshUpdate();
        int length = this.text.GetParsedText().Length;
        Vector3 scale = this.line.localScale;
        this.line.localScale = new Vector3(length * this.widthPerCharacter, scale.y, scale.z);
        this.line.gameObject.SetActive(length > 0);
    }
}
