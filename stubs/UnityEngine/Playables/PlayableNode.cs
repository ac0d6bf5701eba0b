// Part of the stand-in for UnityEngine.Playables (not Unity API): the node a Playable handle points at,
// holding the behaviour, the inputs with their weights, the speed and the local time.
using System.Collections.Generic;

namespace UnityEngine.Playables
{
    internal sealed class PlayableNode
    {
        internal readonly PlayableGraphData graph;
        internal readonly IPlayableBehaviour behaviour;
        internal readonly List<PlayableNode> inputs = new List<PlayableNode>();
        internal readonly List<float> weights = new List<float>();
        internal double speed = 1.0;
        internal double time;

        /// <summary>Where the node comes from (the TimelineAsset, a TrackAsset, a clip), for the director runtime.</summary>
        internal object source;

        internal PlayableNode(PlayableGraphData graph, IPlayableBehaviour behaviour, int inputCount)
        {
            this.graph = graph;
            this.behaviour = behaviour;
            SetInputCount(inputCount);
            if (graph != null)
            {
                graph.nodes.Add(this);
            }
        }

        internal void SetInputCount(int count)
        {
            while (inputs.Count < count)
            {
                inputs.Add(null);
                weights.Add(0f);
            }
        }

        /// <summary>Connects input into port (adding ports as needed) with the given weight.</summary>
        internal void Connect(int port, PlayableNode input, float weight)
        {
            SetInputCount(port + 1);
            inputs[port] = input;
            weights[port] = weight;
        }

        internal void SetInputWeight(int port, float weight)
        {
            if (port >= 0 && port < weights.Count)
            {
                weights[port] = weight;
            }
        }
    }
}
