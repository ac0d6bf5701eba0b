// Stand-in for UnityEngine.EventSystems.BaseEventData (Unity UI): the data of a UI event without pointer
// (select, submit, cancel ...). Only the stand-in creates it.
namespace UnityEngine.EventSystems
{
    public class BaseEventData : AbstractEventData
    {
        internal BaseEventData()
        {
        }
    }
}
