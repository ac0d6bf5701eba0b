// Stand-in for UnityEngine.EventSystems.IEndDragHandler (Unity UI):
// called when a drag of the object ends (sent by InputDriver).
namespace UnityEngine.EventSystems
{
    public interface IEndDragHandler : IEventSystemHandler
    {
        void OnEndDrag(PointerEventData eventData);
    }
}
