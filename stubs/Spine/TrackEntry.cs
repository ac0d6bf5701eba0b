// Stand-in for Spine.TrackEntry (spine-csharp 3.6/3.7): the animation set on one track of an
// AnimationState, with its playback settings (kept, nothing is mixed).
namespace Spine
{
    public class TrackEntry
    {
        internal readonly int trackIndex;
        internal readonly Animation animation;
        internal readonly bool loop;

        internal TrackEntry(int trackIndex, Animation animation, bool loop, float mixDuration)
        {
            this.trackIndex = trackIndex;
            this.animation = animation;
            this.loop = loop;
            MixDuration = mixDuration;
            TimeScale = 1f;
        }

        public float AttachmentThreshold { get; set; }

        public float DrawOrderThreshold { get; set; }

        public float EventThreshold { get; set; }

        public float MixDuration { get; set; }

        public float TimeScale { get; set; }

        /// <summary>Seconds since the entry started, advanced by AnimationState.Update.</summary>
        public float TrackTime { get; set; }
    }
}
