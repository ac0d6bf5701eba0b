// Stand-in for UnityEngine.Playables.Playable (Unity engine): a handle on a node of a playable graph; the
// default value is the null playable, on which every call does nothing.
namespace UnityEngine.Playables
{
    public struct Playable : IPlayable, IPlayableHandle
    {
        private readonly PlayableNode m_Node;

        internal Playable(PlayableNode node)
        {
            m_Node = node;
        }

        PlayableNode IPlayableHandle.Node
        {
            get { return m_Node; }
        }

        internal PlayableNode Node
        {
            get { return m_Node; }
        }
    }
}
