// Stand-in for UnityEngine.UI's controls (Unity engine UI): ColorBlock, Selectable, Button (its onClick is what the
// text device's `click NAME` invokes), Toggle, Slider, Scrollbar and InputField hold their values, and a Toggle or
// Scrollbar raises its value-changed event when its value changes; the text screen shows a Toggle as on or off;
// nothing is drawn.
using UnityEngine.Events;

namespace UnityEngine.UI
{
    public struct ColorBlock
    {
        public Color normalColor { get; set; }
    }

    public class Selectable : MonoBehaviour
    {
        public bool interactable { get; set; } = true;
        public ColorBlock colors { get; set; } = new ColorBlock { normalColor = Color.white };
        // The target graphic, as the Editor sets it when the control is made: the Image on the same object.
        public Image image { get { return GetComponent<Image>(); } }
    }

    public class Button : Selectable
    {
        [System.Serializable] public class ButtonClickedEvent : UnityEvent { }
        public ButtonClickedEvent onClick { get; set; } = new ButtonClickedEvent();
    }

    public class Toggle : Selectable, IShownText
    {
        [System.Serializable] public class ToggleEvent : UnityEvent<bool> { }
        bool on;

        public ToggleEvent onValueChanged { get; set; } = new ToggleEvent();
        // as in Unity, a change made by code raises the event too
        public bool isOn { get { return on; } set { if (on == value) return; on = value; onValueChanged.Invoke(value); } }
        string IShownText.ShownText { get { return on ? "on" : "off"; } }
    }

    public class Slider : Selectable
    {
        float min = 0f, max = 1f, current;

        public float maxValue { get { return max; } set { max = value; this.value = current; } }
        public float value { get { return current; } set { current = Mathf.Clamp(value, min, max); } }
    }

    public class Scrollbar : Selectable
    {
        [System.Serializable] public class ScrollEvent : UnityEvent<float> { }
        float current;

        public ScrollEvent onValueChanged { get; set; } = new ScrollEvent();
        public float value
        {
            get { return current; }
            set { float v = Mathf.Clamp01(value); if (v == current) return; current = v; onValueChanged.Invoke(v); }
        }
    }

    public class InputField : Selectable, IShownText
    {
        public string text { get; set; } = "";
        string IShownText.ShownText { get { return text; } }
    }
}
