// Stand-in for UnityEngine.UI.Button (Unity UI): a click (InputDriver) runs onClick, its prefab-wired
// calls then its listeners, only while the button is active, enabled and interactable.
using System;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public class Button : Selectable, IPointerClickHandler
    {
        [Serializable]
        public class ButtonClickedEvent : UnityEvent
        {
        }

        [SerializeField]
        private ButtonClickedEvent m_OnClick = new ButtonClickedEvent();

        public ButtonClickedEvent onClick
        {
            get { return m_OnClick; }
            set { m_OnClick = value; }
        }

        void IPointerClickHandler.OnPointerClick(PointerEventData eventData)
        {
            if (!IsUsable())
            {
                return;
            }
            m_OnClick.Invoke();
        }
    }
}
