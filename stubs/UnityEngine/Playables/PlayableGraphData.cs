// Part of the stand-in for UnityEngine.Playables (not Unity API): what a PlayableGraph handle points at,
// the graph's nodes, its root outputs and the resolver of exposed references (the director).
using System.Collections.Generic;

namespace UnityEngine.Playables
{
    internal sealed class PlayableGraphData
    {
        internal readonly List<PlayableNode> nodes = new List<PlayableNode>();
        internal readonly List<PlayableNode> roots = new List<PlayableNode>();
        internal readonly IExposedPropertyTable resolver;

        internal PlayableGraphData(IExposedPropertyTable resolver)
        {
            this.resolver = resolver;
        }
    }
}
