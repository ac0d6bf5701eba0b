// Stand-in for Spine.Skeleton (spine-csharp 3.6/3.7): a live skeleton: its slots with the attachment each
// shows, its skin and flip. Skin and setup-pose changes change the slots' attachments as in Spine.
using System.Collections.Generic;

namespace Spine
{
    public class Skeleton
    {
        private readonly SkeletonData m_Data;
        internal readonly List<Slot> slots = new List<Slot>();

        internal Skeleton(SkeletonData data)
        {
            m_Data = data;
            foreach (SlotData slotData in data.slots)
            {
                Slot slot = new Slot(slotData, this);
                slots.Add(slot);
            }
            SetSlotsToSetupPose();
        }

        public SkeletonData Data
        {
            get { return m_Data; }
        }

        /// <summary>Setting it only changes the skin; SetSkin also changes what the slots show.</summary>
        public Skin Skin { get; set; }

        public bool FlipX { get; set; }

        public Slot FindSlot(string slotName)
        {
            foreach (Slot slot in slots)
            {
                if (slot.Data.Name == slotName)
                {
                    return slot;
                }
            }
            return null;
        }

        /// <summary>
        /// Changes the skin: slots showing the old skin's attachments take the new skin's of the same name;
        /// with no old skin, each slot takes the new skin's setup attachment, where it has one.
        /// </summary>
        public void SetSkin(Skin newSkin)
        {
            if (newSkin != null)
            {
                if (Skin != null)
                {
                    newSkin.AttachAll(this, Skin);
                }
                else
                {
                    foreach (Slot slot in slots)
                    {
                        string name = slot.Data.AttachmentName;
                        if (name != null)
                        {
                            Attachment attachment = newSkin.GetAttachment(slot.Data.index, name);
                            if (attachment != null)
                            {
                                slot.Attachment = attachment;
                            }
                        }
                    }
                }
            }
            Skin = newSkin;
        }

        public void SetSlotsToSetupPose()
        {
            foreach (Slot slot in slots)
            {
                slot.SetToSetupPose();
            }
        }

        /// <summary>The skin's attachment of that slot and name, else the default skin's, else null.</summary>
        internal Attachment GetAttachment(int slotIndex, string name)
        {
            if (Skin != null)
            {
                Attachment attachment = Skin.GetAttachment(slotIndex, name);
                if (attachment != null)
                {
                    return attachment;
                }
            }
            return m_Data.defaultSkin == null ? null : m_Data.defaultSkin.GetAttachment(slotIndex, name);
        }
    }
}
