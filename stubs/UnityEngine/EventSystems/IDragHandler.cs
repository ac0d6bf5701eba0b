// Stand-in for UnityEngine.EventSystems.IDragHandler (Unity UI):
// called when the pointer moves while dragging the object (sent by InputDriver).
namespace UnityEngine.EventSystems
{
    public interface IDragHandler : IEventSystemHandler
    {
        void OnDrag(PointerEventData eventData);
    }
}
