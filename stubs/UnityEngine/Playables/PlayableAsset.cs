// Stand-in for UnityEngine.Playables.PlayableAsset (Unity engine): an asset that makes playables (a
// timeline, a track, a clip); duration is unbounded unless the asset says otherwise, as Unity.
namespace UnityEngine.Playables
{
    public abstract class PlayableAsset : ScriptableObject
    {
        public abstract Playable CreatePlayable(PlayableGraph graph, GameObject owner);

        public virtual double duration
        {
            get { return double.PositiveInfinity; }
        }
    }
}
