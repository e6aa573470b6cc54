// Stand-in for UnityEngine.UI's scrolling, layout and effect components (Unity engine UI): ScrollRect scrolls when the
// text device's `drag` moves over it; layout groups, ContentSizeFitter and Outline are plain holders of the values the
// code sets; nothing is laid out or drawn.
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
    using UnityEngine.Events;

    public class ScrollRect : MonoBehaviour
    {
        [System.Serializable] public class ScrollRectEvent : UnityEvent<Vector2> { }

        public Vector2 velocity { get; set; }
        public float verticalNormalizedPosition { get; set; }
        public RectTransform content { get; set; }
        public Scrollbar verticalScrollbar { get; set; }
        public ScrollRectEvent onValueChanged { get; set; } = new ScrollRectEvent();

        // A drag of the finger by delta pixels: the content follows the finger (up towards 0, the bottom), the
        // vertical scrollbar moves with it, and the event is raised.
        internal void Drag(Vector2 delta)
        {
            if (content == null) return;
            float from = verticalScrollbar != null ? verticalScrollbar.value : verticalNormalizedPosition;
            float to = Mathf.Clamp01(from - delta.y / content.rect.height);
            if (to == from) return;
            verticalNormalizedPosition = to;
            if (verticalScrollbar != null) verticalScrollbar.value = to;
            onValueChanged.Invoke(new Vector2(0f, to));
        }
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
