// Stand-in for Spine.Unity.SkeletonAnimator (spine-unity 3.6/3.7): a SkeletonRenderer driven by a Unity
// Animator (the project flips it through skeleton.FlipX); no extra members.
namespace Spine.Unity
{
    public class SkeletonAnimator : SkeletonRenderer
    {
    }
}
