// Stand-in for UnityEngine.Component (Unity engine): the base of everything attached to a GameObject; as
// in Unity, asking a destroyed one for its gameObject throws.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Component : Object
    {
        internal GameObject m_GameObject;

        public GameObject gameObject
        {
            get
            {
                if (m_Destroyed)
                {
                    // Unity throws MissingReferenceException with this message; this stub throws
                    // InvalidOperationException, so a catch for Unity's type misses it.
                    throw new System.InvalidOperationException("The object of type '" + GetType().Name + "' has been destroyed but you are still trying to access it.");
                }
                return m_GameObject;
            }
        }

        public Transform transform
        {
            // This has no destroyed check, so a destroyed component still returns its transform,
            // while Unity throws here as it does for gameObject.
            get { return (object)m_GameObject == null ? null : m_GameObject.m_Transform; }
        }

        internal override string GetName()
        {
            return (object)m_GameObject == null ? base.GetName() : m_GameObject.name;
        }

        internal override void SetName(string value)
        {
            if ((object)m_GameObject == null)
            {
                base.SetName(value);
            }
            else
            {
                m_GameObject.name = value;
            }
        }

        public T GetComponent<T>()
        {
            return m_GameObject.GetComponent<T>();
        }

        public T GetComponentInChildren<T>()
        {
            return m_GameObject.GetComponentInChildren<T>();
        }

        public T GetComponentInParent<T>()
        {
            return m_GameObject.GetComponentInParent<T>();
        }

        public T[] GetComponentsInChildren<T>()
        {
            List<T> found = new List<T>();
            m_GameObject.CollectInChildren(found);
            return found.ToArray();
        }

        public void SendMessage(string methodName)
        {
            m_GameObject.SendMessageInternal(methodName, null);
        }
    }
}
