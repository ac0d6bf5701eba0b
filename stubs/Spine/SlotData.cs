// Stand-in for Spine.SlotData (spine-csharp 3.6/3.7): a slot of the skeleton's setup: its index, name and
// setup attachment name. index is a public field here (internal in spine-csharp, whose sources sit in the
// game's assembly in Unity; SpineAttachmentChange reads it).
namespace Spine
{
    public class SlotData
    {
        public int index;

        private readonly string m_Name;

        internal SlotData(int index, string name, string attachmentName)
        {
            this.index = index;
            m_Name = name;
            AttachmentName = attachmentName;
        }

        public int Index
        {
            get { return index; }
        }

        public string Name
        {
            get { return m_Name; }
        }

        public string AttachmentName { get; set; }
    }
}
