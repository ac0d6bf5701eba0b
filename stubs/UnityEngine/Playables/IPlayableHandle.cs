// Part of the stand-in for UnityEngine.Playables (not Unity API): how PlayableExtensions reach the node
// behind any playable handle.
namespace UnityEngine.Playables
{
    internal interface IPlayableHandle
    {
        PlayableNode Node { get; }
    }
}
