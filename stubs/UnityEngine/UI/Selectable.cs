// Stand-in for UnityEngine.UI's controls (Unity engine UI): ColorBlock, Selectable, Button (its onClick is what the
// text device's `click NAME` invokes), Toggle, Slider, Scrollbar and InputField hold their values; nothing is drawn.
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

    public class Toggle : Selectable
    {
        public bool isOn { get; set; }
    }

    public class Slider : Selectable
    {
        float min = 0f, max = 1f, current;

        public float maxValue { get { return max; } set { max = value; this.value = current; } }
        public float value { get { return current; } set { current = Mathf.Clamp(value, min, max); } }
    }

    public class Scrollbar : Selectable
    {
        float current;

        public float value { get { return current; } set { current = Mathf.Clamp01(value); } }
    }

    public class InputField : Selectable, IShownText
    {
        public string text { get; set; } = "";
        string IShownText.ShownText { get { return text; } }
    }
}
