// Stand-in for UnityEngine.Transform (Unity engine): position, rotation and scale of an object and its
// place in the parent/children tree. World values compose local translation, rotation and scale up the tree.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Transform : Component
    {
        internal Transform m_Parent;
        internal readonly List<Transform> m_Children = new List<Transform>();
        internal Vector3 m_LocalPosition = Vector3.zero;
        internal Quaternion m_LocalRotation = Quaternion.identity;
        internal Vector3 m_LocalScale = Vector3.one;

        internal Transform()
        {
        }

        public Transform parent
        {
            get { return m_Parent; }
            set { SetParent(value, true); }
        }

        internal Transform root
        {
            get
            {
                Transform current = this;
                while ((object)current.m_Parent != null)
                {
                    current = current.m_Parent;
                }
                return current;
            }
        }

        public int childCount
        {
            get { return m_Children.Count; }
        }

        public Vector3 localPosition
        {
            get { return m_LocalPosition; }
            set { m_LocalPosition = value; }
        }

        public Quaternion rotation
        {
            get { return (object)m_Parent == null ? m_LocalRotation : m_Parent.rotation * m_LocalRotation; }
            set { m_LocalRotation = (object)m_Parent == null ? value : Inverse(m_Parent.rotation) * value; }
        }

        public Vector3 localEulerAngles
        {
            get { return ToEuler(m_LocalRotation); }
            set { m_LocalRotation = FromEuler(value); }
        }

        public Vector3 localScale
        {
            get { return m_LocalScale; }
            set { m_LocalScale = value; }
        }

        /// <summary>
        /// Multiplies the local scales up the chain and ignores rotation, while Unity derives
        /// lossyScale from the world matrix, so the two differ under rotated, non-uniformly scaled
        /// parents.
        /// </summary>
        internal Vector3 lossyScale
        {
            get { return (object)m_Parent == null ? m_LocalScale : Scale(m_Parent.lossyScale, m_LocalScale); }
        }

        public Vector3 position
        {
            get { return (object)m_Parent == null ? m_LocalPosition : m_Parent.TransformPoint(m_LocalPosition); }
            set { m_LocalPosition = (object)m_Parent == null ? value : m_Parent.InverseTransformPoint(value); }
        }

        public Vector3 right
        {
            get { return rotation * Vector3.right; }
            set { rotation = FromToRotation(Vector3.right, value); }
        }

        public Vector3 up
        {
            get { return rotation * Vector3.up; }
            set { rotation = FromToRotation(Vector3.up, value); }
        }

        public Transform Find(string n)
        {
            Transform current = this;
            foreach (string part in n.Split('/'))
            {
                if (part.Length == 0)
                {
                    continue;
                }
                Transform next = null;
                foreach (Transform child in current.m_Children)
                {
                    if (child.m_GameObject.name == part)
                    {
                        next = child;
                        break;
                    }
                }
                if ((object)next == null)
                {
                    return null;
                }
                current = next;
            }
            return current;
        }

        public Transform GetChild(int index)
        {
            // An index out of range throws the list's ArgumentOutOfRangeException here, where
            // Unity throws a UnityException for a child out of bounds.
            return m_Children[index];
        }

        public void SetAsFirstSibling()
        {
            MoveSibling(true);
        }

        public void SetAsLastSibling()
        {
            MoveSibling(false);
        }

        private void MoveSibling(bool first)
        {
            if ((object)m_Parent == null)
            {
                Engine.MoveRoot(m_GameObject, first);
                return;
            }
            Engine.RemoveRef(m_Parent.m_Children, this);
            if (first)
            {
                m_Parent.m_Children.Insert(0, this);
            }
            else
            {
                m_Parent.m_Children.Add(this);
            }
        }

        public void SetParent(Transform parent)
        {
            SetParent(parent, true);
        }

        internal void SetParent(Transform newParent, bool worldPositionStays)
        {
            if (ReferenceEquals(newParent, m_Parent))
            {
                return;
            }
            for (Transform t = newParent; (object)t != null; t = t.m_Parent)
            {
                if (ReferenceEquals(t, this))
                {
                    return;
                }
            }
            Vector3 worldPosition = position;
            Quaternion worldRotation = rotation;
            Vector3 worldScale = lossyScale;
            GameObject go = m_GameObject;
            int scene = root.m_GameObject.m_SceneHandle;
            if ((object)m_Parent != null)
            {
                Engine.RemoveRef(m_Parent.m_Children, this);
            }
            else
            {
                Engine.RemoveRoot(go);
            }
            m_Parent = newParent;
            if ((object)newParent != null)
            {
                newParent.m_Children.Add(this);
            }
            else if (!go.m_IsAsset)
            {
                Engine.AddRoot(go, scene);
            }
            if (worldPositionStays)
            {
                position = worldPosition;
                rotation = worldRotation;
                m_LocalScale = (object)newParent == null ? worldScale : Divide(worldScale, newParent.lossyScale);
            }
            GameObject.RefreshTree(go);
        }

        internal Vector3 TransformPoint(Vector3 point)
        {
            Vector3 local = m_LocalPosition + m_LocalRotation * Scale(m_LocalScale, point);
            return (object)m_Parent == null ? local : m_Parent.TransformPoint(local);
        }

        public Vector3 InverseTransformPoint(Vector3 position)
        {
            Vector3 inParent = (object)m_Parent == null ? position : m_Parent.InverseTransformPoint(position);
            return Divide(InverseRotate(m_LocalRotation, inParent - m_LocalPosition), m_LocalScale);
        }

        public Vector3 InverseTransformDirection(Vector3 direction)
        {
            return InverseRotate(rotation, direction);
        }

        public void Rotate(Vector3 eulers)
        {
            m_LocalRotation = m_LocalRotation * FromEuler(eulers);
        }

        public void RotateAround(Vector3 point, Vector3 axis, float angle)
        {
            Quaternion turn = Quaternion.AngleAxis(angle, axis);
            position = point + turn * (position - point);
            rotation = turn * rotation;
        }

        public void Translate(Vector3 translation)
        {
            position = position + rotation * translation;
        }

        internal virtual void CopyLocalFrom(Transform other)
        {
            m_LocalPosition = other.m_LocalPosition;
            m_LocalRotation = other.m_LocalRotation;
            m_LocalScale = other.m_LocalScale;
        }

        // Maths on the public members of Vector3 and Quaternion only (q * v, q * q, AngleAxis).
        private static Vector3 Scale(Vector3 a, Vector3 b)
        {
            return new Vector3(a.x * b.x, a.y * b.y, a.z * b.z);
        }

        private static Vector3 Divide(Vector3 a, Vector3 b)
        {
            return new Vector3(b.x == 0f ? 0f : a.x / b.x, b.y == 0f ? 0f : a.y / b.y, b.z == 0f ? 0f : a.z / b.z);
        }

        private static float Dot(Vector3 a, Vector3 b)
        {
            return a.x * b.x + a.y * b.y + a.z * b.z;
        }

        private static Vector3 InverseRotate(Quaternion q, Vector3 v)
        {
            return new Vector3(Dot(q * Vector3.right, v), Dot(q * Vector3.up, v), Dot(q * Vector3.forward, v));
        }

        // Unity's order: z about forward, then x about right, then y about up (world axes).
        internal static Quaternion FromEuler(Vector3 euler)
        {
            return Quaternion.AngleAxis(euler.y, Vector3.up) * Quaternion.AngleAxis(euler.x, Vector3.right) * Quaternion.AngleAxis(euler.z, Vector3.forward);
        }

        internal static Vector3 ToEuler(Quaternion q)
        {
            Vector3 c0 = q * Vector3.right;
            Vector3 c1 = q * Vector3.up;
            Vector3 c2 = q * Vector3.forward;
            double sinX = Math.Max(-1.0, Math.Min(1.0, -c2.y));
            double x = Math.Asin(sinX);
            double y;
            double z;
            if (Math.Abs(sinX) < 0.99999)
            {
                y = Math.Atan2(c2.x, c2.z);
                z = Math.Atan2(c0.y, c1.y);
            }
            else
            {
                y = Math.Atan2(-c0.z, c0.x);
                z = 0.0;
            }
            return new Vector3(Degrees(x), Degrees(y), Degrees(z));
        }

        private static float Degrees(double radians)
        {
            double degrees = radians * 180.0 / Math.PI;
            degrees %= 360.0;
            if (degrees < 0.0)
            {
                degrees += 360.0;
            }
            if (degrees > 359.9995)
            {
                degrees = 0.0;
            }
            return (float)degrees;
        }

        internal static Quaternion Inverse(Quaternion q)
        {
            Vector3 e = ToEuler(q);
            return Quaternion.AngleAxis(-e.z, Vector3.forward) * Quaternion.AngleAxis(-e.x, Vector3.right) * Quaternion.AngleAxis(-e.y, Vector3.up);
        }

        private static Quaternion FromToRotation(Vector3 from, Vector3 to)
        {
            double fromLength = Math.Sqrt(Dot(from, from));
            double toLength = Math.Sqrt(Dot(to, to));
            if (fromLength == 0.0 || toLength == 0.0)
            {
                return Quaternion.identity;
            }
            double cos = Dot(from, to) / (fromLength * toLength);
            if (cos > 0.999999)
            {
                return Quaternion.identity;
            }
            if (cos < -0.999999)
            {
                Vector3 perpendicular = Math.Abs(from.z) < 0.9f * fromLength ? Vector3.forward : Vector3.up;
                return Quaternion.AngleAxis(180f, perpendicular);
            }
            Vector3 axis = new Vector3(from.y * to.z - from.z * to.y, from.z * to.x - from.x * to.z, from.x * to.y - from.y * to.x);
            double axisLength = Math.Sqrt(Dot(axis, axis));
            axis = new Vector3((float)(axis.x / axisLength), (float)(axis.y / axisLength), (float)(axis.z / axisLength));
            return Quaternion.AngleAxis((float)(Math.Acos(cos) * 180.0 / Math.PI), axis);
        }
    }
}
