// Stand-in for UnityEngine.Playables.PlayableGraph (Unity engine): a handle on the graph a director
// builds; the default value is an empty graph.
namespace UnityEngine.Playables
{
    public struct PlayableGraph
    {
        private readonly PlayableGraphData m_Data;

        internal PlayableGraph(PlayableGraphData data)
        {
            m_Data = data;
        }

        internal PlayableGraphData Data
        {
            get { return m_Data; }
        }

        internal bool IsValid
        {
            get { return m_Data != null; }
        }

        public Playable GetRootPlayable(int index)
        {
            if (m_Data == null || index < 0 || index >= m_Data.roots.Count)
            {
                return default(Playable);
            }
            return new Playable(m_Data.roots[index]);
        }

        public IExposedPropertyTable GetResolver()
        {
            return m_Data == null ? null : m_Data.resolver;
        }

        /// <summary>A plain playable (no behaviour) with inputCount empty inputs, as Unity's Playable.Create.</summary>
        internal Playable CreatePlain(int inputCount)
        {
            return new Playable(new PlayableNode(m_Data, null, inputCount));
        }
    }
}
