// Stand-in for Spine.Skin (spine-csharp 3.6/3.7): a named set of attachments, keyed by slot index and
// attachment name (the name the skeleton's slots and setup pose look up).
using System.Collections.Generic;

namespace Spine
{
    public class Skin
    {
        public struct AttachmentKeyTuple
        {
            internal readonly int slotIndex;
            internal readonly string name;

            public AttachmentKeyTuple(int slotIndex, string name)
            {
                this.slotIndex = slotIndex;
                this.name = name;
            }
        }

        private sealed class KeyComparer : IEqualityComparer<AttachmentKeyTuple>
        {
            public bool Equals(AttachmentKeyTuple a, AttachmentKeyTuple b)
            {
                return a.slotIndex == b.slotIndex && string.Equals(a.name, b.name);
            }

            public int GetHashCode(AttachmentKeyTuple key)
            {
                return key.slotIndex * 37 + (key.name == null ? 0 : key.name.GetHashCode());
            }
        }

        internal readonly string name;

        private readonly Dictionary<AttachmentKeyTuple, Attachment> m_Attachments =
            new Dictionary<AttachmentKeyTuple, Attachment>(new KeyComparer());

        internal Skin(string name)
        {
            this.name = name;
        }

        public Dictionary<AttachmentKeyTuple, Attachment> Attachments
        {
            get { return m_Attachments; }
        }

        /// <summary>Adds the names of the slot's attachments to names, in the order they were added.</summary>
        public void FindNamesForSlot(int slotIndex, List<string> names)
        {
            foreach (AttachmentKeyTuple key in m_Attachments.Keys)
            {
                if (key.slotIndex == slotIndex)
                {
                    names.Add(key.name);
                }
            }
        }

        public Attachment GetAttachment(int slotIndex, string name)
        {
            Attachment attachment;
            m_Attachments.TryGetValue(new AttachmentKeyTuple(slotIndex, name), out attachment);
            return attachment;
        }

        internal void AddAttachment(int slotIndex, string name, Attachment attachment)
        {
            m_Attachments[new AttachmentKeyTuple(slotIndex, name)] = attachment;
        }

        /// <summary>
        /// On a skin change: each slot that shows an attachment of oldSkin shows this skin's attachment of the
        /// same name instead, if this skin has one.
        /// </summary>
        internal void AttachAll(Skeleton skeleton, Skin oldSkin)
        {
            foreach (KeyValuePair<AttachmentKeyTuple, Attachment> entry in oldSkin.m_Attachments)
            {
                int index = entry.Key.slotIndex;
                if (index < 0 || index >= skeleton.slots.Count)
                {
                    continue;
                }
                Slot slot = skeleton.slots[index];
                if (slot.Attachment == entry.Value)
                {
                    Attachment attachment = GetAttachment(index, entry.Key.name);
                    if (attachment != null)
                    {
                        slot.Attachment = attachment;
                    }
                }
            }
        }
    }
}
