// Stand-in for TextMesh Pro (not the real text renderer): keeps the text; nothing is drawn. Layout is
// plain: rich-text tags are stripped and lines are counted by '\n'.
using System.Text.RegularExpressions;
using UnityEngine;

namespace TMPro
{
    public struct TMP_CharacterInfo
    {
        public int lineNumber;
    }

    public class TMP_TextInfo
    {
        public TMP_CharacterInfo[] characterInfo = new TMP_CharacterInfo[0];
    }

    public abstract class TMP_Text : MonoBehaviour
    {
        static readonly Regex tag = new Regex("<[^<>]*>");

        public virtual string text { get; set; } = "";

        /// <summary>Filled by ForceMeshUpdate.</summary>
        public TMP_TextInfo textInfo { get; } = new TMP_TextInfo();

        /// <summary>The text without its &lt;tags&gt;.</summary>
        public string GetParsedText()
        {
            return tag.Replace(text ?? "", "");
        }

        /// <summary>Lays out the parsed text: one character entry each, a new line after each '\n'.</summary>
        public void ForceMeshUpdate()
        {
            string parsed = GetParsedText();
            var characters = new TMP_CharacterInfo[parsed.Length];
            int line = 0;
            for (int i = 0; i < parsed.Length; i++)
            {
                characters[i] = new TMP_CharacterInfo { lineNumber = line };
                if (parsed[i] == '\n') line++;
            }
            textInfo.characterInfo = characters;
        }
    }

    /// <summary>Text in the 3D world.</summary>
    public class TextMeshPro : TMP_Text
    {
    }
}
