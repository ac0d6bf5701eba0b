// Stand-in for UnityEngine.Physics2D (Unity engine): no simulation; Raycast tests the enabled box and
// circle colliders of active objects in world space and returns the nearest hit.
namespace UnityEngine
{
    /// <remarks>
    /// As with Unity's "queries start in colliders" turned off, a ray that starts inside (or on) a
    /// collider does not hit it: an enemy's ray from its own middle, and a laser's ray reflected off a
    /// mirror's surface, see past themselves.
    /// </remarks>
    public static class Physics2D
    {
        /// <summary>Every layer but "Ignore Raycast", as Unity's default raycast mask.</summary>
        internal const int DefaultRaycastLayers = ~(1 << 2);

        private static Vector2 s_Gravity = new Vector2(0f, -9.81f);

        public static Vector2 gravity
        {
            get { return s_Gravity; }
            set { s_Gravity = value; }
        }

        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance)
        {
            return Raycast(origin, direction, distance, DefaultRaycastLayers);
        }

        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance, int layerMask)
        {
            RaycastHit2D best = new RaycastHit2D();
            Vector2 dir = direction.normalized;
            if (dir.x == 0f && dir.y == 0f)
            {
                return best;
            }
            float bestDistance = float.PositiveInfinity;
            Collider2D[] colliders = Object.FindObjectsOfType<Collider2D>();
            foreach (Collider2D c in colliders)
            {
                if (!WorldQuery.IsLive(c))
                {
                    continue;
                }
                int layer = c.gameObject.layer;
                if (layer < 0 || layer > 31 || (layerMask & (1 << layer)) == 0)
                {
                    continue;
                }
                float d;
                Vector2 n;
                if (!c.IntersectRay(origin, dir, out d, out n))
                {
                    continue;
                }
                if (d > distance || d >= bestDistance)
                {
                    continue;
                }
                bestDistance = d;
                best = new RaycastHit2D(c, origin + dir * d, n, d);
            }
            return best;
        }
    }
}
