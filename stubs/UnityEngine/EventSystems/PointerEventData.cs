// Stand-in for UnityEngine.EventSystems.PointerEventData (Unity UI): where the pointer is (screen
// pixels), where it was pressed and how far it moved since the last event. Created by InputDriver.
namespace UnityEngine.EventSystems
{
    public class PointerEventData : BaseEventData
    {
        internal PointerEventData()
        {
        }

        public Vector2 position { get; set; }

        public Vector2 pressPosition { get; set; }

        public Vector2 delta { get; set; }
    }
}
