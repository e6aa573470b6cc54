// Stand-in for UnityEngine.EventSystems (Unity engine): the pointer handler interfaces, called by the text device's
// `click NAME` on an object that has no Button.
namespace UnityEngine.EventSystems
{
    public class PointerEventData { }

    public interface IEventSystemHandler { }
    public interface IPointerDownHandler : IEventSystemHandler { void OnPointerDown(PointerEventData eventData); }
    public interface IPointerUpHandler : IEventSystemHandler { void OnPointerUp(PointerEventData eventData); }
}
