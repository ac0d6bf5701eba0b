// Stand-in for UnityEngine.EventSystems.IEventSystemHandler (Unity UI): the base of every event handler
// interface that the input driver sends to.
namespace UnityEngine.EventSystems
{
    public interface IEventSystemHandler
    {
    }
}
