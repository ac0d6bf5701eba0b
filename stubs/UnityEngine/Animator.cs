// Stand-in for UnityEngine.Animator (Unity engine): parameters and their values, the current state and
// the project's StateMachineBehaviours per state (from prefab data), and the states' transitions.
//
// Data: "m_Parameters" [{ "m_Name", "m_Type": "Float|Int|Bool|Trigger", "m_DefaultFloat", ... }],
// "m_EntryState", "m_States" [{ "name", "length", "behaviours": [{ "type": "<StateMachineBehaviour>",
// "fields": {...} }], "transitions": [{ "to": "<state>", "exitTime": normalized time (0: none),
// "conditions": [{ "parameter", "mode": "If|IfNot|Greater|Less|Equals|NotEqual", "threshold" }] }] }].
// A state's "events" [{ "time": seconds, "functionName", "stringParameter" or "intParameter" }] are its
// clip's animation events: called by name on the scripts of the animator's object as the state's time
// passes them (with the string if it has one, else the int, else no argument).
// A state's "keys" [{ "time": seconds, "path": "<child path>", "active": true|false }] are its clip's
// m_IsActive keys: the object at that path from the animator's object ("" for itself) turns active or
// inactive as the state's time passes them.
// A state named "Any State" holds the transitions taken from every state. Each frame (Tick) the first
// transition whose conditions hold (and whose exit time is reached) is taken; the triggers it tests are
// consumed.
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    public class Animator : Behaviour
    {
        /// <summary>One state of the controller: its name, length in seconds, and its behaviours.</summary>
        [Serializable]
        internal sealed class State
        {
            public string name = "";
            public float length = 1f;
            public List<StateMachineBehaviour> behaviours = new List<StateMachineBehaviour>();
            public List<Animator.Transition> transitions = new List<Animator.Transition>();
            public List<Animator.ClipEvent> events = new List<Animator.ClipEvent>();
            public List<AnimationClip.ActiveKey> keys = new List<AnimationClip.ActiveKey>();
        }

        /// <summary>An animation event of a state's clip.</summary>
        [Serializable]
        internal sealed class ClipEvent
        {
            public float time;
            public string functionName = "";
            public string stringParameter;
            public int intParameter;
        }

        /// <summary>A transition to another state, taken when its conditions hold and its exit time is reached.</summary>
        [Serializable]
        internal sealed class Transition
        {
            public string to = "";
            public float exitTime;
            public List<Animator.Condition> conditions = new List<Animator.Condition>();
        }

        /// <summary>A test of one parameter, as Unity's AnimatorCondition.</summary>
        [Serializable]
        internal sealed class Condition
        {
            public string parameter = "";
            public string mode = "If";
            public float threshold;
        }

        internal List<AnimatorControllerParameter> m_Parameters = new List<AnimatorControllerParameter>();
        internal List<Animator.State> m_States = new List<Animator.State>();
        /// <summary>The state entered on the first Tick (none when empty).</summary>
        internal string m_EntryState = "";

        /// <summary>Each animator's own copies of its states' behaviours, made on first use, as Unity does.</summary>
        private static readonly ConditionalWeakTable<Animator, Dictionary<string, List<StateMachineBehaviour>>> s_Instances =
            new ConditionalWeakTable<Animator, Dictionary<string, List<StateMachineBehaviour>>>();

        private Dictionary<string, float> m_Floats;
        private Dictionary<string, int> m_Ints;
        private Dictionary<string, bool> m_Bools;
        private HashSet<string> m_Triggers;
        private string m_CurrentState;
        private float m_StateTime;

        public AnimatorControllerParameter[] parameters
        {
            get { return m_Parameters.ToArray(); }
        }

        /// <summary>The state the animator is in, or null before the first.</summary>
        internal string CurrentState
        {
            get { return m_CurrentState; }
        }

        public void SetBool(string name, bool value)
        {
            Values();
            m_Bools[name] = value;
        }

        public void SetFloat(string name, float value)
        {
            Values();
            m_Floats[name] = value;
        }

        public void SetTrigger(string name)
        {
            Values();
            m_Triggers.Add(name);
        }

        internal bool GetBool(string name)
        {
            Values();
            bool b;
            return m_Bools.TryGetValue(name, out b) && b;
        }

        internal float GetFloat(string name)
        {
            Values();
            float f;
            return m_Floats.TryGetValue(name, out f) ? f : 0f;
        }

        internal int GetInteger(string name)
        {
            Values();
            int i;
            return m_Ints.TryGetValue(name, out i) ? i : 0;
        }

        /// <summary>True while the trigger is set and not yet consumed or reset.</summary>
        internal bool GetTrigger(string name)
        {
            Values();
            return m_Triggers.Contains(name);
        }

        /// <summary>Leaves the current state (OnStateExit on its behaviours) and enters the given one (OnStateEnter).</summary>
        internal void EnterState(string state)
        {
            if (m_CurrentState != null)
            {
                Animator.State old = FindState(m_CurrentState);
                if (old != null)
                {
                    AnimatorStateInfo oldInfo = Info(old);
                    foreach (StateMachineBehaviour b in Behaviours(old))
                    {
                        Call(b, "OnStateExit", oldInfo);
                    }
                }
            }
            m_CurrentState = state;
            m_StateTime = 0f;
            Animator.State next = FindState(state);
            if (next != null)
            {
                AnimatorStateInfo info = Info(next);
                foreach (StateMachineBehaviour b in Behaviours(next))
                {
                    Call(b, "OnStateEnter", info);
                }
            }
        }

        /// <summary>One frame: enters the entry state the first time, else advances the state time and calls OnStateUpdate.</summary>
        internal void Tick()
        {
            if (!WorldQuery.IsLive(this))
            {
                return;
            }
            if (m_CurrentState == null)
            {
                if (!string.IsNullOrEmpty(m_EntryState))
                {
                    EnterState(m_EntryState);
                }
                return;
            }
            float before = m_StateTime;
            m_StateTime += Time.deltaTime;
            Animator.State current = FindState(m_CurrentState);
            if (current == null)
            {
                return;
            }
            if (current.events != null)
            {
                foreach (Animator.ClipEvent e in current.events)
                {
                    if (e.time >= before && e.time < m_StateTime)
                    {
                        gameObject.SendMessageInternal(e.functionName, e.stringParameter != null ? e.stringParameter : (object)e.intParameter);
                    }
                }
            }
            AnimationClip.ApplyKeys(current.keys, transform, before, m_StateTime);
            AnimatorStateInfo info = Info(current);
            foreach (StateMachineBehaviour b in Behaviours(current))
            {
                Call(b, "OnStateUpdate", info);
            }
            Animator.Transition next = FindTransition(FindState("Any State"), info) ?? FindTransition(FindState(m_CurrentState), info);
            if (next != null)
            {
                foreach (Animator.Condition c in next.conditions)
                {
                    if (c.mode == "If" || c.mode == "IfNot")
                    {
                        m_Triggers.Remove(c.parameter);
                    }
                }
                EnterState(next.to);
            }
        }

        private Animator.Transition FindTransition(Animator.State from, AnimatorStateInfo info)
        {
            if (from == null || from.transitions == null)
            {
                return null;
            }
            foreach (Animator.Transition t in from.transitions)
            {
                if (t.to != m_CurrentState && (t.exitTime <= 0f || info.normalizedTime >= t.exitTime)
                    && (t.conditions == null || t.conditions.TrueForAll(Holds)))
                {
                    return t;
                }
            }
            return null;
        }

        private bool Holds(Animator.Condition c)
        {
            Values();
            switch (c.mode)
            {
                case "If":
                    return m_Triggers.Contains(c.parameter) || GetBool(c.parameter);
                case "IfNot":
                    return !m_Triggers.Contains(c.parameter) && !GetBool(c.parameter);
                case "Greater":
                    return Number(c.parameter) > c.threshold;
                case "Less":
                    return Number(c.parameter) < c.threshold;
                case "Equals":
                    return Number(c.parameter) == c.threshold;
                case "NotEqual":
                    return Number(c.parameter) != c.threshold;
            }
            return false;
        }

        private float Number(string name)
        {
            return m_Ints.ContainsKey(name) ? GetInteger(name) : GetFloat(name);
        }

        internal Animator.State FindState(string state)
        {
            foreach (Animator.State s in m_States)
            {
                if (s != null && s.name == state)
                {
                    return s;
                }
            }
            return null;
        }

        /// <summary>This animator's own instances of the state's behaviours (copies of the data's).</summary>
        internal StateMachineBehaviour[] Behaviours(Animator.State s)
        {
            Dictionary<string, List<StateMachineBehaviour>> mine = s_Instances.GetValue(this, a => new Dictionary<string, List<StateMachineBehaviour>>());
            List<StateMachineBehaviour> list;
            if (!mine.TryGetValue(s.name, out list))
            {
                list = new List<StateMachineBehaviour>();
                if (s.behaviours != null)
                {
                    foreach (StateMachineBehaviour b in s.behaviours)
                    {
                        if (b != null)
                        {
                            list.Add(Object.Instantiate(b));
                        }
                    }
                }
                mine[s.name] = list;
            }
            return list.ToArray();
        }

        private AnimatorStateInfo Info(Animator.State s)
        {
            float length = s.length > 0f ? s.length : 1f;
            return new AnimatorStateInfo(s.name, length, m_StateTime / length);
        }

        private void Call(StateMachineBehaviour b, string what, AnimatorStateInfo info)
        {
            if (b == null)
            {
                return;
            }
            try
            {
                if (what == "OnStateEnter")
                {
                    b.OnStateEnter(this, info, 0);
                }
                else if (what == "OnStateExit")
                {
                    b.OnStateExit(this, info, 0);
                }
                else
                {
                    b.OnStateUpdate(this, info, 0);
                }
            }
            catch (Exception e)
            {
                MessageDispatch.LogException(e);
            }
        }

        /// <summary>Creates the value tables on first use, from the parameters' defaults.</summary>
        private void Values()
        {
            if (m_Floats != null)
            {
                return;
            }
            m_Floats = new Dictionary<string, float>();
            m_Ints = new Dictionary<string, int>();
            m_Bools = new Dictionary<string, bool>();
            m_Triggers = new HashSet<string>();
            foreach (AnimatorControllerParameter p in m_Parameters)
            {
                if (p == null)
                {
                    continue;
                }
                switch (p.m_Type)
                {
                    case AnimatorControllerParameterType.Float:
                        m_Floats[p.m_Name] = p.m_DefaultFloat;
                        break;
                    case AnimatorControllerParameterType.Int:
                        m_Ints[p.m_Name] = p.m_DefaultInt;
                        break;
                    case AnimatorControllerParameterType.Bool:
                        m_Bools[p.m_Name] = p.m_DefaultBool;
                        break;
                }
            }
        }
    }
}
