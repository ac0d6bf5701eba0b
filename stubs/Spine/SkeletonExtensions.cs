// Stand-in for Spine.SkeletonExtensions (spine-unity 3.6/3.7): helper extensions on skeleton parts; only
// Slot.SetAttachmentToSetupPose is used.
namespace Spine
{
    public static class SkeletonExtensions
    {
        public static void SetAttachmentToSetupPose(this Slot slot)
        {
            slot.SetToSetupPose();
        }
    }
}
