// Stand-in for UnityEngine.Playables.PlayableDirector (Unity engine): plays a PlayableAsset (a timeline).
// Play builds the graph (the asset's playable as root 0) and calls OnGraphStart on every behaviour in it;
// Stop drops the graph. Advancing clips over time is the director runtime's, still to come.
//
// Data the loader fills (serialized fields):
//   m_PlayableAsset     the asset played (a TimelineAsset).
//   m_Bindings          [{ "track": <track name>, "target": <object path> }]: what each track drives; for
//                       a track with [TrackBindingType(typeof(C))], GetGenericBinding gives the target's C.
//   m_ExposedReferences [{ "name": <exposed name>, "value": <object path> }]: what ExposedReference<T>
//                       fields with that exposedName resolve to.
using System;
using System.Collections.Generic;
using UnityEngine.Timeline;

namespace UnityEngine.Playables
{
    public class PlayableDirector : Behaviour, IExposedPropertyTable
    {
        [Serializable]
        internal class BindingEntry
        {
            public string track;
            public GameObject target;
        }

        [Serializable]
        internal class ExposedEntry
        {
            public string name;
            public Object value;
        }

        [SerializeField]
        private PlayableAsset m_PlayableAsset;

        [SerializeField]
        internal BindingEntry[] m_Bindings = new BindingEntry[0];

        [SerializeField]
        internal ExposedEntry[] m_ExposedReferences = new ExposedEntry[0];

        [NonSerialized]
        private Dictionary<Object, Object> m_BindingOverrides;

        [NonSerialized]
        private Dictionary<string, Object> m_ExposedOverrides;

        [NonSerialized]
        private PlayableGraph m_Graph;

        /// <summary>The director's time in seconds, for the director runtime.</summary>
        [NonSerialized]
        internal double time;

        /// <summary>Whether the director is playing (Play without a later Stop).</summary>
        [NonSerialized]
        internal bool isPlaying;

        public PlayableAsset playableAsset
        {
            get { return m_PlayableAsset; }
            set { m_PlayableAsset = value; }
        }

        public PlayableGraph playableGraph
        {
            get { return m_Graph; }
        }

        public void Play()
        {
            if (!m_Graph.IsValid)
            {
                BuildGraph();
            }
            isPlaying = true;
        }

        public void Stop()
        {
            m_Graph = default(PlayableGraph);
            time = 0.0;
            isPlaying = false;
        }

        public Object GetGenericBinding(Object key)
        {
            Object value;
            if (key == null)
            {
                return null;
            }
            if (m_BindingOverrides != null && m_BindingOverrides.TryGetValue(key, out value))
            {
                return value;
            }
            foreach (BindingEntry entry in m_Bindings)
            {
                if (entry != null && entry.track == key.name)
                {
                    return BindingOf(key, entry.target);
                }
            }
            return null;
        }

        internal void SetGenericBinding(Object key, Object value)
        {
            if (m_BindingOverrides == null)
            {
                m_BindingOverrides = new Dictionary<Object, Object>();
            }
            m_BindingOverrides[key] = value;
        }

        internal void SetReferenceValue(string name, Object value)
        {
            if (m_ExposedOverrides == null)
            {
                m_ExposedOverrides = new Dictionary<string, Object>();
            }
            m_ExposedOverrides[name] = value;
        }

        internal bool TryGetReferenceValue(string name, out Object value)
        {
            if (m_ExposedOverrides != null && m_ExposedOverrides.TryGetValue(name, out value))
            {
                return true;
            }
            foreach (ExposedEntry entry in m_ExposedReferences)
            {
                if (entry != null && entry.name == name)
                {
                    value = entry.value;
                    return true;
                }
            }
            value = null;
            return false;
        }

        /// <summary>The bound object as the track's binding type wants it: that component of the target, or the target.</summary>
        private static Object BindingOf(Object track, GameObject target)
        {
            if (target == null)
            {
                return null;
            }
            object[] attributes = track.GetType().GetCustomAttributes(typeof(TrackBindingTypeAttribute), true);
            if (attributes.Length > 0)
            {
                Type type = ((TrackBindingTypeAttribute)attributes[0]).type;
                if (typeof(Component).IsAssignableFrom(type) || type.IsInterface)
                {
                    return target.GetComponent(type);
                }
            }
            return target;
        }

        private void BuildGraph()
        {
            m_Graph = new PlayableGraph(new PlayableGraphData(this));
            time = 0.0;
            if (m_PlayableAsset == null)
            {
                return;
            }
            Playable root = m_PlayableAsset.CreatePlayable(m_Graph, gameObject);
            if (root.Node != null)
            {
                m_Graph.Data.roots.Add(root.Node);
            }
            foreach (PlayableNode node in m_Graph.Data.nodes.ToArray())
            {
                PlayableBehaviour behaviour = node.behaviour as PlayableBehaviour;
                if (behaviour != null)
                {
                    behaviour.OnGraphStart(new Playable(node));
                }
            }
        }
    }
}
