// Stand-in for UnityEngine.Canvas (Unity engine): a UI canvas's sorting and scale; draws nothing.
namespace UnityEngine
{
    /// <summary>
    /// Setters only store values; in Unity they change how the canvas renders.
    /// </summary>
    public sealed class Canvas : Behaviour
    {
        internal bool m_OverrideSorting;
        internal int m_SortingOrder;
        internal float m_ScaleFactor = 1f;

        public bool overrideSorting
        {
            get { return m_OverrideSorting; }
            set { m_OverrideSorting = value; }
        }

        public int sortingOrder
        {
            get { return m_SortingOrder; }
            set { m_SortingOrder = value; }
        }

        public float scaleFactor
        {
            get { return m_ScaleFactor; }
            set { m_ScaleFactor = value; }
        }
    }
}
