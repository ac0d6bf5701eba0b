// Stand-in for UnityEngine.ContactPoint2D (Unity engine): one contact point of a Collision2D.
namespace UnityEngine
{
    public struct ContactPoint2D
    {
        private Vector2 m_Point;
        private Vector2 m_Normal;

        internal ContactPoint2D(Vector2 point, Vector2 normal)
        {
            m_Point = point;
            m_Normal = normal;
        }

        public Vector2 point
        {
            get { return m_Point; }
        }
    }
}
