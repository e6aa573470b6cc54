// Stand-in for UnityEngine.Input (Unity engine): keys pressed through the text device's `key` command, held for the
// next frame; the mouse (the finger of `click`, `tap` and `drag`) pressed at the object's point for one frame and
// up from the next, or held and moved while a drag lasts; no touches.
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Input
    {
        static readonly HashSet<KeyCode> down = new HashSet<KeyCode>();
        static bool buttonDown, buttonHeld, releasing;

        internal static void Press(KeyCode key) { down.Add(key); }

        // The button goes down at a point; with hold it stays down until Release, else it comes up after this frame.
        internal static void PressMouse(Vector3 at, bool hold)
        {
            mousePosition = at;
            buttonDown = buttonHeld = true;
            releasing = !hold;
        }
        internal static void MoveMouse(Vector3 by) { mousePosition += by; }
        internal static void ReleaseMouse() { releasing = true; }

        internal static void EndFrame()
        {
            down.Clear();
            buttonDown = false;
            if (releasing) buttonHeld = releasing = false;
        }
        internal static void Reset() { down.Clear(); buttonDown = buttonHeld = releasing = false; mousePosition = Vector3.zero; }

        public static bool GetKeyDown(KeyCode key) { return down.Contains(key); }
        public static bool GetKeyUp(KeyCode key) { return down.Contains(key); }
        public static bool GetKey(KeyCode key) { return down.Contains(key); }
        // Unity's key names: "left", "right" ... are the arrows, other names are KeyCode names.
        public static bool GetKey(string name)
        {
            KeyCode k;
            return (System.Enum.TryParse(name.Replace(" ", ""), true, out k) || System.Enum.TryParse(name + "Arrow", true, out k)) && GetKey(k);
        }
        public static Vector3 mousePosition { get; private set; }
        public static bool GetMouseButtonDown(int button) { return button == 0 && buttonDown; }
        public static bool GetMouseButton(int button) { return button == 0 && buttonHeld; }
    }

    public enum KeyCode { Escape = 27, Space = 32, UpArrow = 273, RightArrow = 275, LeftArrow = 276 }
}
