// Stand-in for Spine.Slot (spine-csharp 3.6/3.7): a slot of a live skeleton and the attachment it shows
// now.
namespace Spine
{
    public class Slot
    {
        private readonly SlotData m_Data;
        internal readonly Skeleton skeleton;

        internal Slot(SlotData data, Skeleton skeleton)
        {
            m_Data = data;
            this.skeleton = skeleton;
        }

        public SlotData Data
        {
            get { return m_Data; }
        }

        internal Attachment Attachment { get; set; }

        /// <summary>Shows the setup attachment, looked up in the skeleton's skin, then the default skin.</summary>
        internal void SetToSetupPose()
        {
            Attachment = m_Data.AttachmentName == null ? null : skeleton.GetAttachment(m_Data.index, m_Data.AttachmentName);
        }
    }
}
