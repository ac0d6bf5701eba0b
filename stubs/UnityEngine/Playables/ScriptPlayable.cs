// Stand-in for UnityEngine.Playables.ScriptPlayable<T> (Unity engine): a playable handle whose node runs
// a behaviour of type T. Create clones the template (a shallow copy, as the serialized fields go).
using System;
using System.Reflection;

namespace UnityEngine.Playables
{
    public struct ScriptPlayable<T> : IPlayable, IPlayableHandle where T : class, IPlayableBehaviour, new()
    {
        private static readonly MethodInfo CloneMethod =
            typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic);

        private readonly PlayableNode m_Node;

        internal ScriptPlayable(PlayableNode node)
        {
            m_Node = node;
        }

        PlayableNode IPlayableHandle.Node
        {
            get { return m_Node; }
        }

        public static ScriptPlayable<T> Create(PlayableGraph graph, int inputCount = 0)
        {
            return new ScriptPlayable<T>(new PlayableNode(graph.Data, new T(), inputCount));
        }

        public static ScriptPlayable<T> Create(PlayableGraph graph, T template, int inputCount = 0)
        {
            T behaviour = template == null ? new T() : (T)CloneMethod.Invoke(template, null);
            return new ScriptPlayable<T>(new PlayableNode(graph.Data, behaviour, inputCount));
        }

        public T GetBehaviour()
        {
            return m_Node == null ? null : m_Node.behaviour as T;
        }

        public static implicit operator Playable(ScriptPlayable<T> playable)
        {
            return new Playable(playable.m_Node);
        }

        /// <summary>As Unity: a playable whose behaviour is not a T cannot be cast.</summary>
        public static explicit operator ScriptPlayable<T>(Playable playable)
        {
            PlayableNode node = playable.Node;
            if (node != null && !(node.behaviour is T))
            {
                throw new InvalidCastException("Incompatible playable: its behaviour is not a " + typeof(T).Name);
            }
            return new ScriptPlayable<T>(node);
        }
    }
}
