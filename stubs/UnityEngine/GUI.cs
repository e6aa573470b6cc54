// Stand-in for Unity's immediate-mode GUI (Unity engine): GUI, GUISkin, GUIStyle. Draws nothing (the frame loop
// calls no OnGUI); a toggle keeps its value, styles hold what the code sets.
using System.Collections.Generic;

namespace UnityEngine
{
    public static class GUI
    {
        static GUISkin skinValue = new GUISkin();
        public static GUISkin skin { get { return skinValue; } set { skinValue = value ?? new GUISkin(); } }

        public static bool Toggle(Rect position, bool value, string text, GUIStyle style) { return value; }
        public static void Label(Rect position, string text) { }
        public static void Label(Rect position, string text, GUIStyle style) { }
        public static void Box(Rect position, string text) { }
    }

    public class GUISkin : Object
    {
        readonly Dictionary<string, GUIStyle> styles = new Dictionary<string, GUIStyle>();

        public GUIStyle GetStyle(string styleName)
        {
            GUIStyle s;
            if (!styles.TryGetValue(styleName, out s)) styles[styleName] = s = new GUIStyle();
            return s;
        }
    }

    public class GUIStyle
    {
        public TextAnchor alignment { get; set; }
        public int fontSize { get; set; }
        public GUIStyleState normal { get; set; } = new GUIStyleState();
    }

    public class GUIStyleState
    {
        public Color textColor { get; set; } = Color.black;
    }
}
