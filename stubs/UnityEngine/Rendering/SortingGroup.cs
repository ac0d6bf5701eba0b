// Stand-in for UnityEngine.Rendering.SortingGroup (Unity engine): the sorting order of a renderer group.
using UnityEngine;

namespace UnityEngine.Rendering
{
    public sealed class SortingGroup : Behaviour
    {
        internal int m_SortingOrder;

        public int sortingOrder
        {
            get { return m_SortingOrder; }
            set { m_SortingOrder = value; }
        }
    }
}
