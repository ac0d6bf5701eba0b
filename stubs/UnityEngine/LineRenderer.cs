// Stand-in for UnityEngine.LineRenderer (Unity engine): keeps the line's points; draws nothing.
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class LineRenderer : Renderer
    {
        internal List<Vector3> m_Positions = new List<Vector3>();

        /// <summary>Growing adds points at the origin; shrinking drops the last ones.</summary>
        public int positionCount
        {
            get { return m_Positions.Count; }
            set
            {
                int n = value < 0 ? 0 : value;
                while (m_Positions.Count > n)
                {
                    m_Positions.RemoveAt(m_Positions.Count - 1);
                }
                while (m_Positions.Count < n)
                {
                    m_Positions.Add(Vector3.zero);
                }
            }
        }

        /// <summary>Sets a point; an index outside 0..positionCount-1 is ignored, as Unity only logs it.</summary>
        public void SetPosition(int index, Vector3 position)
        {
            if (index >= 0 && index < m_Positions.Count)
            {
                m_Positions[index] = position;
            }
        }
    }
}
