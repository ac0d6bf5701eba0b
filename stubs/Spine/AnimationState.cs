// Stand-in for Spine.AnimationState (spine-csharp 3.6/3.7): records the animation set on each track (an
// empty animation for SetEmptyAnimation) and advances track times; nothing is posed or mixed.
using System.Collections.Generic;

namespace Spine
{
    public class AnimationState
    {
        /// <summary>What SetEmptyAnimation sets, as Spine: no keys, no length.</summary>
        internal static readonly Animation EmptyAnimation = new Animation("<empty>", 0f);

        private readonly AnimationStateData m_Data;
        private readonly List<TrackEntry> m_Tracks = new List<TrackEntry>();

        internal AnimationState(AnimationStateData data)
        {
            m_Data = data;
        }

        public AnimationStateData Data
        {
            get { return m_Data; }
        }

        public TrackEntry SetAnimation(int trackIndex, Animation animation, bool loop)
        {
            TrackEntry entry = new TrackEntry(trackIndex, animation, loop, m_Data.DefaultMix);
            while (m_Tracks.Count <= trackIndex)
            {
                m_Tracks.Add(null);
            }
            m_Tracks[trackIndex] = entry;
            return entry;
        }

        public TrackEntry SetEmptyAnimation(int trackIndex, float mixDuration)
        {
            TrackEntry entry = SetAnimation(trackIndex, EmptyAnimation, false);
            entry.MixDuration = mixDuration;
            return entry;
        }

        internal void Update(float deltaTime)
        {
            foreach (TrackEntry entry in m_Tracks)
            {
                if (entry != null)
                {
                    entry.TrackTime += deltaTime * entry.TimeScale;
                }
            }
        }
    }
}
