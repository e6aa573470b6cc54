// Stand-in for UnityEngine.UI's scrolling, layout and effect components (Unity engine UI): ScrollRect, layout groups,
// ContentSizeFitter and Outline are plain holders of the values the code sets; nothing is laid out or drawn.
// RectOffset (namespace UnityEngine) is here because only the layout groups use it.
namespace UnityEngine
{
    [System.Serializable]
    public class RectOffset
    {
        public int left { get; set; }
    }
}

namespace UnityEngine.UI
{
    public class ScrollRect : MonoBehaviour
    {
        public Vector2 velocity { get; set; }
        public float verticalNormalizedPosition { get; set; }
    }

    public class HorizontalLayoutGroup : MonoBehaviour
    {
        public RectOffset padding { get; set; } = new RectOffset();
    }

    public class GridLayoutGroup : MonoBehaviour
    {
        public Vector2 spacing { get; set; }
    }

    public class ContentSizeFitter : MonoBehaviour { }

    public class Outline : MonoBehaviour { }
}
