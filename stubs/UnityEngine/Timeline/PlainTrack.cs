// Part of the stand-in for UnityEngine.Timeline (not Unity API): a track of a kind the project does not
// define (audio, activation, animation ...), so that a timeline's data can name it; it drives nothing.
namespace UnityEngine.Timeline
{
    internal sealed class PlainTrack : TrackAsset
    {
    }
}
