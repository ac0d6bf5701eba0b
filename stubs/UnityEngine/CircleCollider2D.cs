// Stand-in for UnityEngine.CircleCollider2D (Unity engine): a circle collider for prefab data (src/
// names no member of it); queries take the radius scaled by the larger of the object's x/y scale.
using System;

namespace UnityEngine
{
    /// <summary>
    /// Gives Physics2D a circle shape for bounds and ray hits.
    /// </summary>
    internal sealed class CircleCollider2D : Collider2D
    {
        internal float m_Radius = 0.5f;

        internal float WorldRadius()
        {
            Vector3 s = WorldQuery.LossyScale(transform);
            return Math.Abs(m_Radius) * Math.Max(Math.Abs(s.x), Math.Abs(s.y));
        }

        internal override Bounds ComputeBounds()
        {
            float d = WorldRadius() * 2f;
            return new Bounds(WorldCenter(), new Vector3(d, d, 0f));
        }

        internal override bool IntersectRay(Vector2 origin, Vector2 direction, out float distance, out Vector2 normal)
        {
            distance = 0f;
            normal = Vector2.zero;
            Vector2 c = WorldCenter();
            float r = WorldRadius();
            Vector2 m = origin - c;
            float cc = Vector2.Dot(m, m) - r * r;
            // Rays starting inside or on the circle miss here; Unity by default reports them hit
            // at distance zero.
            if (cc <= 0f)
            {
                return false;
            }
            float b = Vector2.Dot(m, direction);
            if (b >= 0f)
            {
                return false;
            }
            float disc = b * b - cc;
            if (disc < 0f)
            {
                return false;
            }
            float t = -b - (float)Math.Sqrt(disc);
            if (t <= 1E-05f)
            {
                return false;
            }
            distance = t;
            normal = (origin + direction * t - c).normalized;
            return true;
        }
    }
}
