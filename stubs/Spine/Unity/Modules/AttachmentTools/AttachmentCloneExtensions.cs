// Stand-in for Spine.Unity.Modules.AttachmentTools.AttachmentCloneExtensions (spine-unity 3.6/3.7): copies
// of attachments, the same region or a new one.
namespace Spine.Unity.Modules.AttachmentTools
{
    public static class AttachmentCloneExtensions
    {
        public static Attachment GetClone(this Attachment o, bool cloneMeshesAsLinked)
        {
            RegionAttachment region = o as RegionAttachment;
            return region == null ? o : region.Clone(region.region);
        }

        /// <summary>A copy of the attachment that shows atlasRegion (sizes are not modelled here).</summary>
        public static Attachment GetRemappedClone(this Attachment o, AtlasRegion atlasRegion, bool cloneMeshAsLinked = true,
            bool useOriginalRegionSize = false, float scale = 0.01f)
        {
            RegionAttachment region = o as RegionAttachment;
            return region == null ? o : region.Clone(atlasRegion);
        }
    }
}
