// Part of the stand-in for UnityEngine.Timeline (not Unity API): one clip of a track, as the loader fills
// it: { "start": seconds, "duration": seconds, "asset": the clip's PlayableAsset }.
using System;
using UnityEngine.Playables;

namespace UnityEngine.Timeline
{
    [Serializable]
    internal class TimelineClipData
    {
        public double start;
        public double duration;
        public PlayableAsset asset;

        internal double end
        {
            get { return start + duration; }
        }
    }
}
