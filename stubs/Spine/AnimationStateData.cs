// Stand-in for Spine.AnimationStateData (spine-csharp 3.6/3.7): the mix settings of an AnimationState;
// only the default mix duration is kept.
namespace Spine
{
    public class AnimationStateData
    {
        internal readonly SkeletonData skeletonData;

        internal AnimationStateData(SkeletonData skeletonData)
        {
            this.skeletonData = skeletonData;
        }

        public float DefaultMix { get; set; }
    }
}
