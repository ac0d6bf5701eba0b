// Stand-in for UnityEngine.EventSystems.IBeginDragHandler (Unity UI):
// called when a drag starts on the object (sent by InputDriver).
namespace UnityEngine.EventSystems
{
    public interface IBeginDragHandler : IEventSystemHandler
    {
        void OnBeginDrag(PointerEventData eventData);
    }
}
