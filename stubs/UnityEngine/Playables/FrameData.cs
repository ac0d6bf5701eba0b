// Stand-in for UnityEngine.Playables.FrameData (Unity engine): the frame information passed to a
// PlayableBehaviour's callbacks.
namespace UnityEngine.Playables
{
    public struct FrameData
    {
        /// <summary>The frame's delta time in seconds, for the director runtime to fill.</summary>
        internal float deltaTime;

        /// <summary>The weight of the playable in its mixer, for the director runtime to fill.</summary>
        internal float weight;
    }
}
