// Stand-in for Spine.Unity.Modules.AttachmentTools.SkinUtilities (spine-unity 3.6/3.7): skin editing
// helpers: put an attachment into a skin, copy a skin, and give a skeleton its own copy of its skin.
namespace Spine.Unity.Modules.AttachmentTools
{
    public static class SkinUtilities
    {
        public static void SetAttachment(this Skin skin, int slotIndex, string keyName, Attachment attachment)
        {
            skin.AddAttachment(slotIndex, keyName, attachment);
        }

        /// <summary>
        /// Gives the skeleton a new skin holding the default skin's attachments (if includeDefaultSkin) and
        /// then the current skin's, copied if unshareAttachments; sets it on the skeleton and returns it.
        /// With a state, the slots go back to the setup pose (the state poses nothing here).
        /// </summary>
        public static Skin UnshareSkin(this Skeleton skeleton, bool includeDefaultSkin, bool unshareAttachments,
            AnimationState state = null)
        {
            Skin copy = new Skin("cloned skin");
            Skin defaultSkin = skeleton.Data.defaultSkin;
            if (includeDefaultSkin && defaultSkin != null)
            {
                CopyInto(copy, defaultSkin, unshareAttachments);
            }
            if (skeleton.Skin != null)
            {
                CopyInto(copy, skeleton.Skin, unshareAttachments);
            }
            skeleton.SetSkin(copy);
            if (state != null)
            {
                skeleton.SetSlotsToSetupPose();
            }
            return copy;
        }

        /// <summary>A new skin holding the same attachments as the original (not copies of them).</summary>
        public static Skin GetClone(this Skin original)
        {
            Skin clone = new Skin(original.name + " clone");
            CopyInto(clone, original, false);
            return clone;
        }

        private static void CopyInto(Skin target, Skin source, bool cloneAttachments)
        {
            foreach (var entry in source.Attachments)
            {
                Attachment attachment = cloneAttachments ? entry.Value.GetClone(true) : entry.Value;
                target.Attachments[entry.Key] = attachment;
            }
        }
    }
}
