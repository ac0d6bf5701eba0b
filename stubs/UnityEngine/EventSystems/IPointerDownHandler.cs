// Stand-in for UnityEngine.EventSystems.IPointerDownHandler (Unity UI):
// called when a pointer is pressed on the object (sent by InputDriver).
namespace UnityEngine.EventSystems
{
    public interface IPointerDownHandler : IEventSystemHandler
    {
        void OnPointerDown(PointerEventData eventData);
    }
}
