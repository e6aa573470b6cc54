// Stand-in for UnityEngine.UI's graphics (Unity engine UI): Graphic, MaskableGraphic, Text and Image hold their
// values; nothing is drawn. The text screen shows a Text's text.
namespace UnityEngine.UI
{
    public abstract class Graphic : MonoBehaviour
    {
        static Material defaultMaterial;
        Material materialValue;

        public virtual Color color { get; set; } = Color.white;
        // With no material set, a Graphic answers Unity's shared default UI material.
        public virtual Material material
        {
            get { return materialValue != null ? materialValue : (defaultMaterial ?? (defaultMaterial = new Material { name = "Default UI Material" })); }
            set { materialValue = value; }
        }
    }

    public abstract class MaskableGraphic : Graphic { }

    public class Text : MaskableGraphic, IShownText
    {
        public string text { get; set; } = "";
        string IShownText.ShownText { get { return text; } }
    }

    public class Image : MaskableGraphic
    {
        Sprite overrideValue;

        public Sprite sprite { get; set; }
        public Sprite overrideSprite { get { return overrideValue != null ? overrideValue : sprite; } set { overrideValue = value; } }
        public float fillAmount { get; set; } = 1f;
    }
}
