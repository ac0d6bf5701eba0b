// Stand-in for UnityEngine.EventSystems.IPointerUpHandler (Unity UI):
// called when the pointer pressed on the object is released (sent by InputDriver).
namespace UnityEngine.EventSystems
{
    public interface IPointerUpHandler : IEventSystemHandler
    {
        void OnPointerUp(PointerEventData eventData);
    }
}
