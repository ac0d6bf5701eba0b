// Stand-in for UnityEngine.Playables.PlayableDirector (Unity engine): plays a PlayableAsset (a timeline).
// Play builds the graph (the asset's playable as root 0: one input per track, the track's mixer, whose
// inputs are the clips' playables) and calls OnGraphStart on every behaviour in it; Stop drops the graph.
// Each frame (Engine.Step, after Update, in game time) the director's time advances by deltaTime times
// the root playable's speed (SetSpeed(0) on it holds the timeline where it is) and the graph is
// evaluated: a clip whose [start, start + duration) holds the time gets weight 1 and, on entering,
// OnBehaviourPlay; leaving, weight 0; then ProcessFrame on the playing clips and every mixer with the
// track's binding as playerData. At the timeline's duration the director stops (wrap mode None).
// OnBehaviourPause, Pause/Resume and the stopped event are not here: nothing in the project uses them.
//
// Data the loader fills (serialized fields):
//   m_PlayableAsset     the asset played (a TimelineAsset).
//   m_Bindings          [{ "track": <track name>, "target": <object path> }]: what each track drives; for
//                       a track with [TrackBindingType(typeof(C))], GetGenericBinding gives the target's C.
//   m_ExposedReferences [{ "name": <exposed name>, "value": <object path> }]: what ExposedReference<T>
//                       fields with that exposedName resolve to.
using System;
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
        private PlayableGraph m_Graph;

        /// <summary>The director's time in seconds, for the director runtime.</summary>
        [NonSerialized]
        internal double time;

        /// <summary>Whether the director is playing (Play without a later Stop).</summary>
        [NonSerialized]
        internal bool isPlaying;

        /// <summary>Whether the graph was evaluated since Play (the first evaluation is at time 0).</summary>
        [NonSerialized]
        private bool m_Evaluated;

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
            m_Evaluated = false;
        }

        public void Stop()
        {
            m_Graph = default(PlayableGraph);
            time = 0.0;
            isPlaying = false;
        }

        public Object GetGenericBinding(Object key)
        {
            if (key == null)
            {
                return null;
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

        internal bool TryGetReferenceValue(string name, out Object value)
        {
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

        /// <summary>One frame of the director runtime (Engine.Step): advances the time and evaluates the graph.</summary>
        internal void Tick(float deltaTime)
        {
            if (!isPlaying || !m_Graph.IsValid || m_Graph.Data.roots.Count == 0)
            {
                return;
            }
            PlayableGraphData graph = m_Graph.Data;
            PlayableNode root = graph.roots[0];
            if (m_Evaluated)
            {
                time += deltaTime * root.speed;
            }
            m_Evaluated = true;
            root.time = time;
            FrameData info = new FrameData { deltaTime = deltaTime, weight = 1f };
            for (int t = 0; t < root.inputs.Count && m_Graph.Data == graph; t++)
            {
                PlayableNode mixer = root.inputs[t];
                if (mixer == null)
                {
                    continue;
                }
                Object binding = GetGenericBinding(mixer.source as Object);
                for (int i = 0; i < mixer.inputs.Count && m_Graph.Data == graph; i++)
                {
                    PlayableNode clip = mixer.inputs[i];
                    TimelineClipData data = clip == null ? null : clip.source as TimelineClipData;
                    if (data == null)
                    {
                        continue;
                    }
                    bool playing = time >= data.start && time < data.end;
                    bool wasPlaying = mixer.weights[i] > 0f;
                    mixer.SetInputWeight(i, playing ? 1f : 0f);
                    if (!playing)
                    {
                        continue;
                    }
                    clip.time = time - data.start;
                    if (!wasPlaying)
                    {
                        Call(clip, b => b.OnBehaviourPlay(new Playable(clip), info));
                    }
                    Call(clip, b => b.ProcessFrame(new Playable(clip), info, binding));
                }
                mixer.time = time;
                if (m_Graph.Data == graph)
                {
                    Call(mixer, b => b.ProcessFrame(new Playable(mixer), info, binding));
                }
            }
            if (m_Graph.Data == graph && time >= m_PlayableAsset.duration)
            {
                Stop();
            }
        }

        /// <summary>Runs a callback of the node's behaviour; what the game's code throws is logged, as the engine does.</summary>
        private static void Call(PlayableNode node, Action<PlayableBehaviour> callback)
        {
            PlayableBehaviour behaviour = node.behaviour as PlayableBehaviour;
            if (behaviour == null)
            {
                return;
            }
            try
            {
                callback(behaviour);
            }
            catch (Exception e)
            {
                MessageDispatch.LogException(e);
            }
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
                Call(node, b => b.OnGraphStart(new Playable(node)));
            }
        }
    }
}
