// Part of the stand-in for Spine (not its API): an attachment showing one atlas region, like spine-csharp's
// RegionAttachment; the AttachmentTools clone and remap it.
namespace Spine
{
    internal sealed class RegionAttachment : Attachment
    {
        internal AtlasRegion region;

        internal RegionAttachment(string name, AtlasRegion region) : base(name)
        {
            this.region = region;
        }

        internal RegionAttachment Clone(AtlasRegion newRegion)
        {
            return new RegionAttachment(name, newRegion);
        }
    }
}
