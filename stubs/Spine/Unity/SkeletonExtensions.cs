// Stand-in for Spine.Unity.SkeletonExtensions (spine-unity 3.6/3.7): helper extensions for Spine objects in
// Unity; only Attachment.GetMaterial is used (the material of the attachment's atlas page, or null).
using UnityEngine;

namespace Spine.Unity
{
    public static class SkeletonExtensions
    {
        public static Material GetMaterial(this Attachment a)
        {
            RegionAttachment region = a as RegionAttachment;
            if (region == null || region.region == null || region.region.page == null)
            {
                return null;
            }
            return region.region.page.rendererObject as Material;
        }
    }
}
