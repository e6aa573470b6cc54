// Stand-in for UnityEngine.Input (Unity engine): keys pressed through the text device's `key` command, held for the
// next frame; no touches, the mouse stays at the origin.
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Input
    {
        static readonly HashSet<KeyCode> down = new HashSet<KeyCode>();

        internal static void Press(KeyCode key) { down.Add(key); }
        internal static void EndFrame() { down.Clear(); }
        internal static void Reset() { down.Clear(); }

        public static bool GetKeyDown(KeyCode key) { return down.Contains(key); }
        public static bool GetKeyUp(KeyCode key) { return down.Contains(key); }
        public static bool GetKey(KeyCode key) { return down.Contains(key); }
        // Unity's key names: "left", "right" ... are the arrows, other names are KeyCode names.
        public static bool GetKey(string name)
        {
            KeyCode k;
            return (System.Enum.TryParse(name.Replace(" ", ""), true, out k) || System.Enum.TryParse(name + "Arrow", true, out k)) && GetKey(k);
        }
        public static Vector3 mousePosition { get { return Vector3.zero; } }
        public static bool GetMouseButtonDown(int button) { return false; }
        public static bool GetMouseButton(int button) { return false; }
    }

    public enum KeyCode { Escape = 27, Space = 32, UpArrow = 273, RightArrow = 275, LeftArrow = 276 }
}
