// Stand-in for UnityEngine.UI.ScrollRect (Unity UI): keeps its content and scroll position; a change of
// the position runs onValueChanged with (horizontal, vertical) normalized position. No layout, no inertia.
using System;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public class ScrollRect : UIBehaviour
    {
        [Serializable]
        public class ScrollRectEvent : UnityEvent<Vector2>
        {
        }

        [SerializeField]
        private RectTransform m_Content;

        [SerializeField]
        private ScrollRectEvent m_OnValueChanged = new ScrollRectEvent();

        [SerializeField]
        private float m_HorizontalNormalizedPosition;

        /// <summary>1 is the top, where a scroll view starts.</summary>
        [SerializeField]
        private float m_VerticalNormalizedPosition = 1f;

        public RectTransform content
        {
            get { return m_Content; }
            set { m_Content = value; }
        }

        public ScrollRectEvent onValueChanged
        {
            get { return m_OnValueChanged; }
            set { m_OnValueChanged = value; }
        }

        public float verticalNormalizedPosition
        {
            get { return m_VerticalNormalizedPosition; }
            set
            {
                if (m_VerticalNormalizedPosition == value)
                {
                    return;
                }
                m_VerticalNormalizedPosition = value;
                m_OnValueChanged.Invoke(new Vector2(m_HorizontalNormalizedPosition, m_VerticalNormalizedPosition));
            }
        }
    }
}
