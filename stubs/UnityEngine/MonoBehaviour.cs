// Stand-in for UnityEngine.MonoBehaviour (Unity engine): the base of the game's scripts. The engine
// stand-in calls their messages (Awake, OnEnable, Start, FixedUpdate, Update, LateUpdate, OnDisable,
// OnDestroy) by reflection, runs their coroutines and their Invoke calls by method name.
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class MonoBehaviour : Behaviour
    {
        private static readonly List<InvokeEntry> s_Invokes = new List<InvokeEntry>();

        internal bool m_Awoken;
        internal bool m_Started;
        internal bool m_OnEnableSent;
        internal readonly List<Coroutine> m_Coroutines = new List<Coroutine>();

        // True while the behaviour takes part in the frame: alive, enabled and on an active object.
        internal bool IsRunning
        {
            get { return !m_Destroyed && m_Enabled && m_GameObject != null && m_GameObject.activeInHierarchy; }
        }

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            if (routine == null)
            {
                return null;
            }
            if (m_Destroyed || !m_GameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + name + "' is inactive!");
                return null;
            }
            Coroutine coroutine = new Coroutine(this, routine);
            m_Coroutines.RemoveAll(c => c.m_Done);
            m_Coroutines.Add(coroutine);
            Coroutine.Register(coroutine);
            coroutine.Step(Engine.InEndOfFrame);
            return coroutine;
        }

        public void StopCoroutine(Coroutine routine)
        {
            if (routine != null)
            {
                routine.Stop();
            }
        }

        public void StopAllCoroutines()
        {
            foreach (Coroutine coroutine in m_Coroutines.ToArray())
            {
                coroutine.Stop();
            }
            m_Coroutines.Clear();
        }

        public void Invoke(string methodName, float time)
        {
            AddInvoke(methodName, time, -1f);
        }

        public void InvokeRepeating(string methodName, float time, float repeatRate)
        {
            AddInvoke(methodName, time, repeatRate);
        }

        public void CancelInvoke(string methodName)
        {
            foreach (InvokeEntry entry in s_Invokes)
            {
                if (ReferenceEquals(entry.Owner, this) && entry.MethodName == methodName)
                {
                    entry.Cancelled = true;
                }
            }
            s_Invokes.RemoveAll(e => e.Cancelled);
        }

        public bool IsInvoking(string methodName)
        {
            foreach (InvokeEntry entry in s_Invokes)
            {
                if (ReferenceEquals(entry.Owner, this) && entry.MethodName == methodName && !entry.Cancelled)
                {
                    return true;
                }
            }
            return false;
        }

        private void AddInvoke(string methodName, float time, float repeatRate)
        {
            InvokeEntry entry = new InvokeEntry();
            entry.Owner = this;
            entry.MethodName = methodName;
            entry.Method = MessageDispatch.FindMethod(GetType(), methodName, 0);
            entry.Due = Time.TimeExact + time;
            entry.Rate = repeatRate;
            s_Invokes.Add(entry);
        }

        // Runs the Invoke/InvokeRepeating calls that are due (scaled time); once per frame.
        internal static void RunInvokes()
        {
            double now = Time.TimeExact;
            foreach (InvokeEntry entry in s_Invokes.ToArray())
            {
                if (entry.Cancelled || entry.Due > now)
                {
                    continue;
                }
                if (entry.Owner.m_Destroyed)
                {
                    entry.Cancelled = true;
                    continue;
                }
                if (entry.Rate > 0f)
                {
                    entry.Due += entry.Rate;
                    if (entry.Due <= now)
                    {
                        entry.Due = now + entry.Rate;
                    }
                }
                else
                {
                    entry.Cancelled = true;
                }
                if (entry.Method == null)
                {
                    Debug.LogError("Trying to Invoke method: " + entry.Owner.GetType().Name + "." + entry.MethodName + " couldn't be called.");
                    continue;
                }
                MessageDispatch.Invoke(entry.Owner, entry.Method, null);
            }
            s_Invokes.RemoveAll(e => e.Cancelled);
        }

        internal static void ClearInvokes()
        {
            s_Invokes.Clear();
        }

        // Brings the messages in line with the object's state: Awake once when first active, OnEnable
        // when active and enabled, OnDisable (and the end of its coroutines) when the object goes inactive.
        internal void Reconcile(bool objectActive)
        {
            if (m_Destroyed)
            {
                return;
            }
            if (objectActive)
            {
                if (Engine.DeferAwake)
                {
                    return;
                }
                if (!m_Awoken)
                {
                    m_Awoken = true;
                    MessageDispatch.Send(this, "Awake");
                }
                if (m_Destroyed || !m_GameObject.activeInHierarchy)
                {
                    return;
                }
                if (m_Enabled && !m_OnEnableSent)
                {
                    m_OnEnableSent = true;
                    MessageDispatch.Send(this, "OnEnable");
                }
            }
            else
            {
                if (m_OnEnableSent)
                {
                    m_OnEnableSent = false;
                    MessageDispatch.Send(this, "OnDisable");
                }
                StopAllCoroutines();
            }
        }

        internal override void OnEnabledChanged()
        {
            if (!m_Awoken || m_GameObject == null || m_GameObject.m_IsAsset || !m_GameObject.activeInHierarchy || Engine.DeferAwake)
            {
                return;
            }
            if (m_Enabled && !m_OnEnableSent)
            {
                m_OnEnableSent = true;
                MessageDispatch.Send(this, "OnEnable");
            }
            else if (!m_Enabled && m_OnEnableSent)
            {
                m_OnEnableSent = false;
                MessageDispatch.Send(this, "OnDisable");
            }
        }

        // Called when the behaviour is destroyed: its coroutines and pending invokes end.
        internal void ReleaseRuntime()
        {
            StopAllCoroutines();
            foreach (InvokeEntry entry in s_Invokes)
            {
                if (ReferenceEquals(entry.Owner, this))
                {
                    entry.Cancelled = true;
                }
            }
        }

        private sealed class InvokeEntry
        {
            public MonoBehaviour Owner;
            public string MethodName;
            public MethodInfo Method;
            public double Due;
            public float Rate;
            public bool Cancelled;
        }
    }
}
