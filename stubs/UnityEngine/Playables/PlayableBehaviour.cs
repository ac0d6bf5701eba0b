// Stand-in for UnityEngine.Playables.PlayableBehaviour (Unity engine): the base of the project's timeline
// behaviours; the director calls these virtuals (empty by default).
namespace UnityEngine.Playables
{
    public abstract class PlayableBehaviour : IPlayableBehaviour
    {
        public virtual void OnGraphStart(Playable playable)
        {
        }

        public virtual void OnBehaviourPlay(Playable playable, FrameData info)
        {
        }

        public virtual void ProcessFrame(Playable playable, FrameData info, object playerData)
        {
        }
    }
}
