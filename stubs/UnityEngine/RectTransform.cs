// Stand-in for UnityEngine.RectTransform (Unity engine): the transform of a UI element, holding its
// anchors, pivot and size; anchoredPosition is the local position relative to the anchors' reference point.
namespace UnityEngine
{
    public sealed class RectTransform : Transform
    {
        internal Vector2 m_AnchorMin = new Vector2(0.5f, 0.5f);
        internal Vector2 m_AnchorMax = new Vector2(0.5f, 0.5f);
        internal Vector2 m_SizeDelta = new Vector2(100f, 100f);
        /// <summary>
        /// The pivot is only an internal field in this stub, while Unity's RectTransform also has a
        /// public pivot property to read and set it.
        /// </summary>
        internal Vector2 m_Pivot = new Vector2(0.5f, 0.5f);

        internal RectTransform()
        {
        }

        public Vector2 anchorMin
        {
            get { return m_AnchorMin; }
            set { m_AnchorMin = value; }
        }

        public Vector2 anchorMax
        {
            get { return m_AnchorMax; }
            set { m_AnchorMax = value; }
        }

        public Vector2 sizeDelta
        {
            get { return m_SizeDelta; }
            set { m_SizeDelta = value; }
        }

        public Vector2 anchoredPosition
        {
            get
            {
                Vector2 reference = AnchorReference();
                return new Vector2(m_LocalPosition.x - reference.x, m_LocalPosition.y - reference.y);
            }
            set
            {
                Vector2 reference = AnchorReference();
                m_LocalPosition = new Vector3(value.x + reference.x, value.y + reference.y, m_LocalPosition.z);
            }
        }

        public Vector2 offsetMax
        {
            get
            {
                Vector2 a = anchoredPosition;
                return new Vector2(a.x + m_SizeDelta.x * (1f - m_Pivot.x), a.y + m_SizeDelta.y * (1f - m_Pivot.y));
            }
            set
            {
                Vector2 current = offsetMax;
                Vector2 offset = new Vector2(value.x - current.x, value.y - current.y);
                m_SizeDelta = new Vector2(m_SizeDelta.x + offset.x, m_SizeDelta.y + offset.y);
                Vector2 a = anchoredPosition;
                anchoredPosition = new Vector2(a.x + offset.x * m_Pivot.x, a.y + offset.y * m_Pivot.y);
            }
        }

        public Rect rect
        {
            get
            {
                Vector2 size = Size();
                Rect r = new Rect();
                r.x = -m_Pivot.x * size.x;
                r.y = -m_Pivot.y * size.y;
                r.width = size.x;
                r.height = size.y;
                return r;
            }
        }

        /// <summary>
        /// Unity logs an error and returns when the array is null or holds fewer than four
        /// elements; this stub does no such check and throws instead.
        /// </summary>
        public void GetWorldCorners(Vector3[] fourCornersArray)
        {
            Rect r = rect;
            float xMin = r.x;
            float yMin = r.y;
            float xMax = r.x + r.width;
            float yMax = r.y + r.height;
            fourCornersArray[0] = TransformPoint(new Vector3(xMin, yMin, 0f));
            fourCornersArray[1] = TransformPoint(new Vector3(xMin, yMax, 0f));
            fourCornersArray[2] = TransformPoint(new Vector3(xMax, yMax, 0f));
            fourCornersArray[3] = TransformPoint(new Vector3(xMax, yMin, 0f));
        }

        internal override void CopyLocalFrom(Transform other)
        {
            base.CopyLocalFrom(other);
            if (other is RectTransform rt)
            {
                m_AnchorMin = rt.m_AnchorMin;
                m_AnchorMax = rt.m_AnchorMax;
                m_SizeDelta = rt.m_SizeDelta;
                m_Pivot = rt.m_Pivot;
            }
        }

        private Vector2 Size()
        {
            Vector2 parentSize = ParentSize();
            return new Vector2(parentSize.x * (m_AnchorMax.x - m_AnchorMin.x) + m_SizeDelta.x,
                parentSize.y * (m_AnchorMax.y - m_AnchorMin.y) + m_SizeDelta.y);
        }

        private Vector2 ParentSize()
        {
            RectTransform parentRect = m_Parent as RectTransform;
            return (object)parentRect == null ? new Vector2(0f, 0f) : parentRect.Size();
        }

        // The point the anchors stand for, in the parent's local space (the pivot's share between the anchors).
        private Vector2 AnchorReference()
        {
            RectTransform parentRect = m_Parent as RectTransform;
            if ((object)parentRect == null)
            {
                return new Vector2(0f, 0f);
            }
            Vector2 size = parentRect.Size();
            Vector2 parentPivot = parentRect.m_Pivot;
            float ax = m_AnchorMin.x + (m_AnchorMax.x - m_AnchorMin.x) * m_Pivot.x;
            float ay = m_AnchorMin.y + (m_AnchorMax.y - m_AnchorMin.y) * m_Pivot.y;
            return new Vector2(-parentPivot.x * size.x + size.x * ax, -parentPivot.y * size.y + size.y * ay);
        }
    }
}
