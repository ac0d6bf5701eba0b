// Stand-in for UnityEngine.Playables.PlayableExtensions (Unity engine): reads and sets a playable's
// inputs, input weights, speed and local time. On the null playable they read 0 and set nothing.
namespace UnityEngine.Playables
{
    public static class PlayableExtensions
    {
        public static Playable GetInput<U>(this U playable, int inputPort) where U : struct, IPlayable
        {
            PlayableNode node = NodeOf(playable);
            if (node == null || inputPort < 0 || inputPort >= node.inputs.Count)
            {
                return default(Playable);
            }
            return new Playable(node.inputs[inputPort]);
        }

        public static int GetInputCount<U>(this U playable) where U : struct, IPlayable
        {
            PlayableNode node = NodeOf(playable);
            return node == null ? 0 : node.inputs.Count;
        }

        public static float GetInputWeight<U>(this U playable, int inputIndex) where U : struct, IPlayable
        {
            PlayableNode node = NodeOf(playable);
            if (node == null || inputIndex < 0 || inputIndex >= node.weights.Count)
            {
                return 0f;
            }
            return node.weights[inputIndex];
        }

        public static double GetSpeed<U>(this U playable) where U : struct, IPlayable
        {
            PlayableNode node = NodeOf(playable);
            return node == null ? 0.0 : node.speed;
        }

        public static void SetSpeed<U>(this U playable, double value) where U : struct, IPlayable
        {
            PlayableNode node = NodeOf(playable);
            if (node != null)
            {
                node.speed = value;
            }
        }

        public static double GetTime<U>(this U playable) where U : struct, IPlayable
        {
            PlayableNode node = NodeOf(playable);
            return node == null ? 0.0 : node.time;
        }

        internal static PlayableNode NodeOf<U>(U playable) where U : struct, IPlayable
        {
            IPlayableHandle handle = playable as IPlayableHandle;
            return handle == null ? null : handle.Node;
        }
    }
}
