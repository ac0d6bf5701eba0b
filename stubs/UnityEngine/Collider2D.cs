// Stand-in for UnityEngine.Collider2D (Unity engine): a 2D collider that holds its values; the
// subclasses give it a shape for Physics2D's queries (world space, from the object's transform).
using System;

namespace UnityEngine
{
    public class Collider2D : Behaviour
    {
        internal Vector2 m_Offset;
        internal bool m_IsTrigger;

        public Vector2 offset
        {
            get { return m_Offset; }
            set { m_Offset = value; }
        }

        internal bool isTrigger
        {
            get { return m_IsTrigger; }
            set { m_IsTrigger = value; }
        }

        /// <summary>The Rigidbody2D on this object or the nearest parent that has one.</summary>
        public Rigidbody2D attachedRigidbody
        {
            get { return GetComponentInParent<Rigidbody2D>(); }
        }

        /// <summary>The world-space box around the shape.</summary>
        public Bounds bounds
        {
            get { return ComputeBounds(); }
        }

        /// <summary>The offset in world space: the object's position plus the scaled, rotated offset.</summary>
        internal Vector3 WorldCenter()
        {
            Transform t = transform;
            Vector3 scaled = Vector3.Scale(new Vector3(m_Offset.x, m_Offset.y, 0f), WorldQuery.LossyScale(t));
            return t.position + Quaternion.RotateVector(WorldQuery.Rotation(t), scaled);
        }

        /// <summary>A plain collider has no extent: its bounds are its centre point.</summary>
        internal virtual Bounds ComputeBounds()
        {
            return new Bounds(WorldCenter(), Vector3.zero);
        }

        /// <summary>
        /// The first point where the ray enters the shape, as a distance along the unit direction and the
        /// surface normal there. A ray that starts inside or on the shape does not hit it.
        /// </summary>
        internal virtual bool IntersectRay(Vector2 origin, Vector2 direction, out float distance, out Vector2 normal)
        {
            distance = 0f;
            normal = Vector2.zero;
            return false;
        }

        /// <summary>Absolute value of each component.</summary>
        internal static Vector3 Abs(Vector3 v)
        {
            return new Vector3(Math.Abs(v.x), Math.Abs(v.y), Math.Abs(v.z));
        }
    }
}
