// Stand-in for the UnityEngine engine API (not the real engine): immediate-mode GUI. Plain: draws nothing, but
// records the text of every label drawn this frame in GUI.labels.
using System.Collections.Generic;

namespace UnityEngine
{
    public enum TextAnchor { UpperLeft, UpperRight }

    public class GUIStyleState
    {
        public Color textColor = Color.black;
    }

    public class GUIStyle
    {
        public TextAnchor alignment;
        public int fontSize;
        public GUIStyleState normal = new GUIStyleState();

        public GUIStyle() { }
    }

    public class GUISkin : Object
    {
        public GUIStyle label = new GUIStyle();
    }

    public sealed class GUILayoutOption { }

    public static class GUI
    {
        /// <summary>Texts of the labels drawn (GUI.Label and GUILayout.Label) since the frame began.</summary>
        public static List<string> labels = new List<string>();
        static int labelsFrame = -1;
        public static Color contentColor = Color.white;
        public static GUISkin skin = new GUISkin();

        internal static void Record(string text)
        {
            if (Time.frameCount != labelsFrame) { labels.Clear(); labelsFrame = Time.frameCount; }
            labels.Add(text);
        }

        public static void Label(Rect position, string text) => Record(text);
        public static void Label(Rect position, string text, GUIStyle style) => Record(text);
    }

    public static class GUILayout
    {
        public static void Label(string text, params GUILayoutOption[] options) => GUI.Record(text);
    }
}
