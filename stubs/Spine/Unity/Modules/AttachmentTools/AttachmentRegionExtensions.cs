// Stand-in for Spine.Unity.Modules.AttachmentTools.AttachmentRegionExtensions (spine-unity 3.6/3.7): the
// atlas region an attachment shows (null for one without a region).
namespace Spine.Unity.Modules.AttachmentTools
{
    public static class AttachmentRegionExtensions
    {
        public static AtlasRegion GetRegion(this Attachment attachment)
        {
            RegionAttachment region = attachment as RegionAttachment;
            return region == null ? null : region.region;
        }
    }
}
