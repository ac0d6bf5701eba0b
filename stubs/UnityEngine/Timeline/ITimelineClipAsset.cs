// Stand-in for UnityEngine.Timeline.ITimelineClipAsset (Unity Timeline): a clip asset that says what it
// supports (blending, looping, extrapolation); the Timeline stand-in plays clips without reading it.
namespace UnityEngine.Timeline
{
    public interface ITimelineClipAsset
    {
        ClipCaps clipCaps { get; }
    }
}
