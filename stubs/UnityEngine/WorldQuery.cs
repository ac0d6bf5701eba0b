// Not Unity API: internal helpers of the physics and camera stand-ins (active flags up the tree,
// scale and rotation in world space), built only on the public Transform/GameObject surface.
namespace UnityEngine
{
    internal static class WorldQuery
    {
        /// <summary>True when the object and all its parents are active.</summary>
        internal static bool IsActiveInHierarchy(GameObject go)
        {
            if (go == null)
            {
                return false;
            }
            Transform t = go.transform;
            while (t != null)
            {
                if (!t.gameObject.activeSelf)
                {
                    return false;
                }
                t = t.parent;
            }
            return true;
        }

        /// <summary>True when the component's object is active in the hierarchy and, for a Behaviour, it is enabled.</summary>
        internal static bool IsLive(Component c)
        {
            if (c == null || !IsActiveInHierarchy(c.gameObject))
            {
                return false;
            }
            Behaviour b = c as Behaviour;
            return b == null || b.enabled;
        }

        /// <summary>The product of the local scales from this transform up to the root (rotation ignored).</summary>
        internal static Vector3 LossyScale(Transform t)
        {
            Vector3 s = Vector3.one;
            while (t != null)
            {
                s = Vector3.Scale(s, t.localScale);
                t = t.parent;
            }
            return s;
        }

        /// <summary>The world rotation, with an all-zero quaternion taken as identity.</summary>
        internal static Quaternion Rotation(Transform t)
        {
            return Quaternion.Normalized(t.rotation);
        }
    }
}
