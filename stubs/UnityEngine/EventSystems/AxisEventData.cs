// Stand-in for UnityEngine.EventSystems.AxisEventData (Unity UI): the data of a move event (keyboard or
// pad navigation). Nothing sends one here.
namespace UnityEngine.EventSystems
{
    public class AxisEventData : BaseEventData
    {
        internal AxisEventData()
        {
        }
    }
}
