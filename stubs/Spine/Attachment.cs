// Stand-in for Spine.Attachment (spine-csharp 3.6/3.7): what a slot shows; the only kind here is the
// internal RegionAttachment (a named image region).
namespace Spine
{
    public abstract class Attachment
    {
        internal readonly string name;

        internal Attachment(string name)
        {
            this.name = name;
        }
    }
}
