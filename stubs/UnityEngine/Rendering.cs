// Stand-in for Unity's rendering components and helpers (Unity engine): Renderer, SpriteRenderer, MeshRenderer,
// MeshFilter, TextMesh, Canvas, CanvasGroup, Graphics, Gizmos, ScreenCapture and PrimitiveType. Nothing is drawn:
// the components hold what the code sets; a TextMesh's text shows on the text screen.
using System.IO;

namespace UnityEngine
{
    // The text screen shows the name of a material that the code gave the renderer (a block's colour).
    public class Renderer : Component, IShownText
    {
        string IShownText.ShownText
        {
            get { return materialValue == null || materialValue.placeholder || materialValue.name.StartsWith("Default-Material") ? null : materialValue.name.Replace(" (Instance)", ""); }
        }

        Material materialValue;
        bool ownMaterial;

        public bool enabled { get; set; } = true;
        public string sortingLayerName { get; set; } = "Default";

        public Material sharedMaterial { get { return materialValue; } set { materialValue = value; ownMaterial = false; } }

        // As in Unity, the first read gives this renderer its own copy of the shared material.
        public Material material
        {
            get
            {
                if (!ownMaterial)
                {
                    materialValue = materialValue == null ? new Material { name = "Default-Material (Instance)" } : new Material(materialValue);
                    ownMaterial = true;
                }
                return materialValue;
            }
            set { materialValue = value; ownMaterial = true; }
        }
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite { get; set; }
        public Color color { get; set; } = Color.white;
    }

    public class MeshRenderer : Renderer { }

    public class MeshFilter : Component
    {
        public Mesh mesh { get; set; }
    }

    // A TextMesh needs a MeshRenderer, which is added with it as Unity does.
    public class TextMesh : Component, IShownText
    {
        public string text { get; set; } = "";
        string IShownText.ShownText { get { return text; } }

        internal override void Attach(GameObject go)
        {
            base.Attach(go);
            if (go.GetComponent(typeof(MeshRenderer)) == null) go.AddComponent(typeof(MeshRenderer));
        }
    }

    // A canvas lives on a RectTransform, which takes the screen's size when the canvas is added (a clone keeps its own).
    public class Canvas : Behaviour
    {
        public Camera worldCamera { get; set; }
        public bool overrideSorting { get; set; }
        public string sortingLayerName { get; set; } = "Default";
        public int sortingOrder { get; set; }

        internal override void Attach(GameObject go)
        {
            base.Attach(go);
            if (!Cloner.Cloning) ((RectTransform)go.transform).sizeDelta = new Vector2(Screen.width, Screen.height);
        }
    }

    public class CanvasGroup : Behaviour
    {
        public float alpha { get; set; } = 1f;
    }

    public static class Graphics
    {
        public static void Blit(RenderTexture source, RenderTexture dest, Material mat) { }
        public static void Blit(RenderTexture source, RenderTexture dest) { }
    }

    public static class Gizmos
    {
        public static Color color { get; set; } = Color.white;
        public static void DrawLine(Vector3 from, Vector3 to) { }
        public static void DrawWireSphere(Vector3 center, float radius) { }
    }

    // Writes a black PNG of the screen's size (times superSize) into persistentDataPath, as a device would.
    public static class ScreenCapture
    {
        public static void CaptureScreenshot(string filename, int superSize)
        {
            int k = superSize < 1 ? 1 : superSize;
            string path = Path.IsPathRooted(filename) ? filename : Path.Combine(Application.persistentDataPath, filename);
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            File.WriteAllBytes(path, Png.Blank(Screen.width * k, Screen.height * k, false));
        }
    }

    public enum PrimitiveType { Cube = 3 }
}
