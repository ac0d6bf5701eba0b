// Stand-in for UnityEngine.Timeline.TrackAsset (Unity Timeline): a track of a timeline, holding its clips
// (data: m_Clips, a list of { start, duration, asset }) and its mute flag. CreateTrackMixer makes the
// playable its clips' playables feed; by default a plain one.
using System.Collections.Generic;
using UnityEngine.Playables;

namespace UnityEngine.Timeline
{
    public abstract class TrackAsset : PlayableAsset
    {
        [SerializeField]
        internal List<TimelineClipData> m_Clips = new List<TimelineClipData>();

        [SerializeField]
        private bool m_Muted;

        public bool muted
        {
            get { return m_Muted; }
            set { m_Muted = value; }
        }

        /// <summary>A track makes no playable of its own: the timeline asks for its mixer.</summary>
        public override Playable CreatePlayable(PlayableGraph graph, GameObject owner)
        {
            return default(Playable);
        }

        /// <summary>The end of the last clip.</summary>
        public override double duration
        {
            get
            {
                double end = 0.0;
                foreach (TimelineClipData clip in m_Clips)
                {
                    if (clip != null && clip.end > end)
                    {
                        end = clip.end;
                    }
                }
                return end;
            }
        }

        public virtual Playable CreateTrackMixer(PlayableGraph graph, GameObject go, int inputCount)
        {
            return graph.CreatePlain(inputCount);
        }
    }
}
