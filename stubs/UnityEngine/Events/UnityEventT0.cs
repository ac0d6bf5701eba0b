// Stand-in for UnityEngine.Events.UnityEvent<T0> (Unity engine): an event with one argument, e.g.
// ScrollRect.onValueChanged. Invoke runs the persistent (prefab-wired) calls first, then the listeners.
using System;
using System.Collections.Generic;

namespace UnityEngine.Events
{
    [Serializable]
    public abstract class UnityEvent<T0> : UnityEventBase
    {
        [NonSerialized]
        private List<UnityAction<T0>> m_Listeners = new List<UnityAction<T0>>();

        public void AddListener(UnityAction<T0> call)
        {
            Listeners.Add(call);
        }

        public void RemoveListener(UnityAction<T0> call)
        {
            // List.Remove drops only the first matching registration, while Unity removes every
            // runtime listener with the same target and method.
            Listeners.Remove(call);
        }

        internal void Invoke(T0 arg0)
        {
            InvokePersistentCalls(typeof(T0), arg0);
            foreach (UnityAction<T0> listener in Listeners.ToArray())
            {
                listener(arg0);
            }
        }

        private List<UnityAction<T0>> Listeners
        {
            get
            {
                if (m_Listeners == null)
                {
                    m_Listeners = new List<UnityAction<T0>>();
                }
                return m_Listeners;
            }
        }
    }
}
