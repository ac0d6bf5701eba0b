// Stand-in for UnityEngine.Coroutine (Unity engine): a running coroutine started by
// MonoBehaviour.StartCoroutine. The stand-in steps it once a frame after Update (or at the end of the frame
// for WaitForEndOfFrame); a nested IEnumerator runs inside it; yielding a Coroutine waits for it to finish.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class Coroutine : YieldInstruction
    {
        private static readonly List<Coroutine> s_Running = new List<Coroutine>();

        private readonly MonoBehaviour m_Owner;
        private readonly Stack<IEnumerator> m_Stack = new Stack<IEnumerator>();
        private object m_Current;
        private double m_Until;
        private int m_LastFrame = -1;
        private bool m_LastWasEndOfFrame;
        internal bool m_Done;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine)
        {
            m_Owner = owner;
            m_Stack.Push(routine);
        }

        internal override bool KeepWaiting
        {
            get { return !m_Done; }
        }

        internal static void Register(Coroutine coroutine)
        {
            s_Running.Add(coroutine);
        }

        internal static void Clear()
        {
            foreach (Coroutine coroutine in s_Running)
            {
                coroutine.m_Done = true;
            }
            s_Running.Clear();
        }

        internal void Stop()
        {
            m_Done = true;
            m_Stack.Clear();
            m_Current = null;
        }

        // Resumes every coroutine whose wait is over; endOfFrame selects the WaitForEndOfFrame ones.
        internal static void RunPhase(bool endOfFrame)
        {
            foreach (Coroutine coroutine in s_Running.ToArray())
            {
                if (coroutine.m_Done)
                {
                    continue;
                }
                if (coroutine.m_Owner.m_Destroyed)
                {
                    coroutine.Stop();
                    continue;
                }
                if (coroutine.Ready(endOfFrame))
                {
                    coroutine.Step(endOfFrame);
                }
            }
            s_Running.RemoveAll(c => c.m_Done);
        }

        private bool Ready(bool endOfFrame)
        {
            int frame = Time.FrameCountExact;
            if (m_Current is WaitForEndOfFrame)
            {
                return endOfFrame && (m_LastFrame != frame || !m_LastWasEndOfFrame);
            }
            if (endOfFrame || m_LastFrame == frame)
            {
                return false;
            }
            try
            {
                switch (m_Current)
                {
                    case WaitForSeconds _:
                        return Time.TimeExact >= m_Until;
                    // Unity's CustomYieldInstruction is itself an IEnumerator that the engine
                    // steps as a nested routine, but this stub's is not, so only keepWaiting is
                    // polled.
                    case CustomYieldInstruction custom:
                        return !custom.keepWaiting;
                    case YieldInstruction instruction:
                        return !instruction.KeepWaiting;
                    default:
                        return true;
                }
            }
            catch (Exception e)
            {
                MessageDispatch.LogException(e);
                Stop();
                return false;
            }
        }

        internal void Step(bool endOfFrame)
        {
            m_LastFrame = Time.FrameCountExact;
            m_LastWasEndOfFrame = endOfFrame;
            while (!m_Done && m_Stack.Count > 0)
            {
                IEnumerator top = m_Stack.Peek();
                bool moved;
                try
                {
                    moved = top.MoveNext();
                }
                catch (Exception e)
                {
                    MessageDispatch.LogException(e);
                    Stop();
                    return;
                }
                if (m_Done)
                {
                    return;
                }
                if (!moved)
                {
                    m_Stack.Pop();
                    continue;
                }
                object current = top.Current;
                if (current is IEnumerator nested)
                {
                    m_Stack.Push(nested);
                    continue;
                }
                m_Current = current;
                if (current is WaitForSeconds wait)
                {
                    m_Until = Time.TimeExact + wait.m_Seconds;
                }
                return;
            }
            m_Done = true;
        }
    }
}
