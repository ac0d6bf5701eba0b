// Stand-in for UnityEngine.EventSystems.IPointerClickHandler (Unity UI):
// called when the object is pressed and released without a drag (sent by InputDriver).
namespace UnityEngine.EventSystems
{
    public interface IPointerClickHandler : IEventSystemHandler
    {
        void OnPointerClick(PointerEventData eventData);
    }
}
