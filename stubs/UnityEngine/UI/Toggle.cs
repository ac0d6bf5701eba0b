// Stand-in for UnityEngine.UI.Toggle (Unity UI): an on/off switch. A click (InputDriver) flips isOn
// while active, enabled and interactable; any change of isOn runs onValueChanged with the new value.
using System;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public class Toggle : Selectable, IPointerClickHandler
    {
        [Serializable]
        internal class ToggleEvent : UnityEvent<bool>
        {
        }

        /// <summary>The state a prefab sets (the loader writes this field, so no event runs at load).</summary>
        [SerializeField]
        private bool m_IsOn;

        [SerializeField]
        private ToggleEvent m_OnValueChanged = new ToggleEvent();

        public bool isOn
        {
            get { return m_IsOn; }
            set
            {
                if (m_IsOn == value)
                {
                    return;
                }
                m_IsOn = value;
                m_OnValueChanged.Invoke(value);
            }
        }

        internal ToggleEvent onValueChanged
        {
            get { return m_OnValueChanged; }
        }

        void IPointerClickHandler.OnPointerClick(PointerEventData eventData)
        {
            if (!IsUsable())
            {
                return;
            }
            isOn = !isOn;
        }
    }
}
