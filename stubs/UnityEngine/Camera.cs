// Stand-in for UnityEngine.Camera (Unity engine): an orthographic camera at its object's position,
// looking down +z, whose view fills the screen (Screen.width x Screen.height).
namespace UnityEngine
{
    public sealed class Camera : Behaviour
    {
        internal float m_OrthographicSize = 5f;

        /// <summary>The first enabled camera on an active object tagged "MainCamera"; else the first enabled one.</summary>
        public static Camera main
        {
            get
            {
                Camera fallback = null;
                foreach (Camera c in Object.FindObjectsOfType<Camera>())
                {
                    if (!WorldQuery.IsLive(c))
                    {
                        continue;
                    }
                    if (c.gameObject.tag == "MainCamera")
                    {
                        return c;
                    }
                    if (fallback == null)
                    {
                        fallback = c;
                    }
                }
                return fallback;
            }
        }

        public float orthographicSize
        {
            get { return m_OrthographicSize; }
            set { m_OrthographicSize = value; }
        }

        /// <summary>Screen width over height (1 when the screen has no size).</summary>
        internal float aspect
        {
            get { return Screen.height > 0 && Screen.width > 0 ? (float)Screen.width / Screen.height : 1f; }
        }

        /// <summary>(0,0) at the bottom-left of the view, (1,1) at the top-right; z is the distance in front.</summary>
        public Vector3 WorldToViewportPoint(Vector3 position)
        {
            Vector3 c = transform.position;
            float h = 2f * m_OrthographicSize;
            float w = h * aspect;
            return new Vector3(
                w != 0f ? (position.x - c.x) / w + 0.5f : 0.5f,
                h != 0f ? (position.y - c.y) / h + 0.5f : 0.5f,
                position.z - c.z);
        }

        /// <summary>The viewport point in pixels.</summary>
        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            Vector3 v = WorldToViewportPoint(position);
            return new Vector3(v.x * Screen.width, v.y * Screen.height, v.z);
        }

        internal Vector3 ViewportToWorldPoint(Vector3 position)
        {
            Vector3 c = transform.position;
            float h = 2f * m_OrthographicSize;
            float w = h * aspect;
            return new Vector3(c.x + (position.x - 0.5f) * w, c.y + (position.y - 0.5f) * h, c.z + position.z);
        }

        internal Vector3 ScreenToWorldPoint(Vector3 position)
        {
            float sw = Screen.width > 0 ? Screen.width : 1f;
            float sh = Screen.height > 0 ? Screen.height : 1f;
            return ViewportToWorldPoint(new Vector3(position.x / sw, position.y / sh, position.z));
        }
    }
}
