// Stand-in for UnityEngine.BoxCollider2D (Unity engine): a box collider; queries take the box in world
// space (centre from the offset, size scaled by the object's scale, turned by its rotation).
using System;

namespace UnityEngine
{
    /// <summary>
    /// A ray that starts inside or within 1E-05 of the box gets no hit here, while Unity's
    /// Physics2D.Raycast, with queriesStartInColliders left at its default of true, reports such a
    /// collider at distance 0.
    /// </summary>
    public sealed class BoxCollider2D : Collider2D
    {
        internal Vector2 m_Size = new Vector2(1f, 1f);

        public Vector2 size
        {
            get { return m_Size; }
            set { m_Size = value; }
        }

        /// <summary>Half the box's size in world units, along the box's own axes.</summary>
        internal Vector2 WorldHalfSize()
        {
            Vector3 s = WorldQuery.LossyScale(transform);
            return new Vector2(Math.Abs(m_Size.x * s.x) * 0.5f, Math.Abs(m_Size.y * s.y) * 0.5f);
        }

        internal override Bounds ComputeBounds()
        {
            Quaternion r = WorldQuery.Rotation(transform);
            Vector2 h = WorldHalfSize();
            Vector3 ax = Abs(Quaternion.RotateVector(r, new Vector3(h.x, 0f, 0f)));
            Vector3 ay = Abs(Quaternion.RotateVector(r, new Vector3(0f, h.y, 0f)));
            Vector3 extents = new Vector3(ax.x + ay.x, ax.y + ay.y, 0f);
            return new Bounds(WorldCenter(), extents * 2f);
        }

        internal override bool IntersectRay(Vector2 origin, Vector2 direction, out float distance, out Vector2 normal)
        {
            distance = 0f;
            normal = Vector2.zero;
            Quaternion r = WorldQuery.Rotation(transform);
            Quaternion inv = Quaternion.Inverse(r);
            Vector3 c = WorldCenter();
            Vector3 o = Quaternion.RotateVector(inv, new Vector3(origin.x - c.x, origin.y - c.y, 0f));
            Vector3 d = Quaternion.RotateVector(inv, new Vector3(direction.x, direction.y, 0f));
            Vector2 h = WorldHalfSize();

            float tEnter = float.NegativeInfinity;
            float tExit = float.PositiveInfinity;
            Vector3 enterNormal = Vector3.zero;
            float[] os = { o.x, o.y };
            float[] ds = { d.x, d.y };
            float[] hs = { h.x, h.y };
            for (int axis = 0; axis < 2; axis++)
            {
                if (Math.Abs(ds[axis]) < 1E-12f)
                {
                    if (os[axis] < -hs[axis] || os[axis] > hs[axis])
                    {
                        return false;
                    }
                    continue;
                }
                float t1 = (-hs[axis] - os[axis]) / ds[axis];
                float t2 = (hs[axis] - os[axis]) / ds[axis];
                float sideNormal = -1f;
                if (t1 > t2)
                {
                    float tmp = t1;
                    t1 = t2;
                    t2 = tmp;
                    sideNormal = 1f;
                }
                if (t1 > tEnter)
                {
                    tEnter = t1;
                    enterNormal = axis == 0 ? new Vector3(sideNormal, 0f, 0f) : new Vector3(0f, sideNormal, 0f);
                }
                if (t2 < tExit)
                {
                    tExit = t2;
                }
            }
            if (tEnter > tExit || tEnter <= 1E-05f)
            {
                return false;
            }
            distance = tEnter;
            normal = Quaternion.RotateVector(r, enterNormal);
            return true;
        }
    }
}
