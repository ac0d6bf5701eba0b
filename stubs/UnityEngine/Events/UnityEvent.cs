// Stand-in for UnityEngine.Events.UnityEvent (Unity engine): an event without argument, e.g. Button.onClick.
// Invoke runs the persistent (prefab-wired) calls first, then the listeners added from code.
using System;
using System.Collections.Generic;

namespace UnityEngine.Events
{
    [Serializable]
    public class UnityEvent : UnityEventBase
    {
        [NonSerialized]
        private List<UnityAction> m_Listeners = new List<UnityAction>();

        public void AddListener(UnityAction call)
        {
            Listeners.Add(call);
        }

        internal void Invoke()
        {
            InvokePersistentCalls(null, null);
            foreach (UnityAction listener in Listeners.ToArray())
            {
                listener();
            }
        }

        private List<UnityAction> Listeners
        {
            get
            {
                if (m_Listeners == null)
                {
                    m_Listeners = new List<UnityAction>();
                }
                return m_Listeners;
            }
        }
    }
}
