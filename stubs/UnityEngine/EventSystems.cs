// Stand-in for Unity's event system types (UnityEngine.EventSystems): the pointer data and the pointer
// handler interfaces that scripts implement. The host finds the UI object under the pointer and calls
// the handlers (the player's `drag`).
namespace UnityEngine.EventSystems
{
    public interface IEventSystemHandler
    {
    }

    public interface IPointerDownHandler : IEventSystemHandler
    {
        void OnPointerDown(PointerEventData eventData);
    }

    public interface IPointerUpHandler : IEventSystemHandler
    {
        void OnPointerUp(PointerEventData eventData);
    }

    public interface IDragHandler : IEventSystemHandler
    {
        void OnDrag(PointerEventData eventData);
    }

    public interface IEndDragHandler : IEventSystemHandler
    {
        void OnEndDrag(PointerEventData eventData);
    }

    public class PointerEventData
    {
        /// <summary>Screen position in pixels, origin bottom left.</summary>
        public Vector2 position { get; set; }

        public Camera enterEventCamera { get; set; }
    }
}
