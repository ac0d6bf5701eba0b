// Stand-in for UnityEngine.Timeline.TimelineAsset (Unity Timeline): a timeline, a list of tracks (data:
// m_Tracks; m_FixedDuration in seconds, 0 for the end of the last clip). Its playable is the root a
// director plays: one input per unmuted track, the track's mixer, whose inputs are the clips' playables
// (weight 0 until the director runtime weighs them).
using System.Collections.Generic;
using UnityEngine.Playables;

namespace UnityEngine.Timeline
{
    public class TimelineAsset : PlayableAsset
    {
        [SerializeField]
        internal List<TrackAsset> m_Tracks = new List<TrackAsset>();

        [SerializeField]
        internal double m_FixedDuration;

        public IEnumerable<TrackAsset> GetOutputTracks()
        {
            foreach (TrackAsset track in m_Tracks.ToArray())
            {
                if (track != null)
                {
                    yield return track;
                }
            }
        }

        public override double duration
        {
            get
            {
                if (m_FixedDuration > 0.0)
                {
                    return m_FixedDuration;
                }
                double end = 0.0;
                foreach (TrackAsset track in GetOutputTracks())
                {
                    if (track.duration > end)
                    {
                        end = track.duration;
                    }
                }
                return end;
            }
        }

        public override Playable CreatePlayable(PlayableGraph graph, GameObject owner)
        {
            Playable root = graph.CreatePlain(0);
            root.Node.source = this;
            int port = 0;
            foreach (TrackAsset track in GetOutputTracks())
            {
                if (track.muted)
                {
                    continue;
                }
                List<TimelineClipData> clips = track.m_Clips;
                PlayableNode mixer = track.CreateTrackMixer(graph, owner, clips.Count).Node
                    ?? graph.CreatePlain(clips.Count).Node;
                mixer.source = track;
                for (int i = 0; i < clips.Count; i++)
                {
                    if (clips[i] == null || clips[i].asset == null)
                    {
                        continue;
                    }
                    PlayableNode clip = clips[i].asset.CreatePlayable(graph, owner).Node;
                    if (clip != null)
                    {
                        clip.source = clips[i];
                        mixer.Connect(i, clip, 0f);
                    }
                }
                root.Node.Connect(port, mixer, 1f);
                port++;
            }
            return root;
        }
    }
}
