// Test helper: what the tests read of the engine stand-in's state that the game only writes (an
// animator's state and parameters, the clip an Animation plays, a line's points, a material's properties,
// the texture a Spine slot shows).
using Spine;
using Spine.Unity;
using Spine.Unity.Modules.AttachmentTools;

namespace UnityEngine
{
    public static class Observe
    {
        /// <summary>The animator's current state, or null before its first.</summary>
        public static string State(Animator animator)
        {
            return animator.CurrentState;
        }

        public static bool Bool(Animator animator, string name)
        {
            return animator.GetBool(name);
        }

        public static float Float(Animator animator, string name)
        {
            return animator.GetFloat(name);
        }

        /// <summary>True while the trigger is set and no transition has consumed it.</summary>
        public static bool Trigger(Animator animator, string name)
        {
            return animator.GetTrigger(name);
        }

        /// <summary>The name of the clip the Animation last started, or null.</summary>
        public static string Clip(Animation animation)
        {
            return animation.playingClip != null ? animation.playingClip.name : null;
        }

        public static Vector3[] Points(LineRenderer line)
        {
            return line.m_Positions.ToArray();
        }

        public static float Float(Material material, string name)
        {
            return material.GetFloat(name);
        }

        public static Vector4 Vector(Material material, string name)
        {
            return material.GetVector(name);
        }

        /// <summary>The name of the texture the slot's attachment is drawn from, or null.</summary>
        public static string SlotTexture(SkeletonRenderer renderer, string slotName)
        {
            Slot slot = renderer.Skeleton.FindSlot(slotName);
            if (slot == null || slot.Attachment == null)
            {
                return null;
            }
            AtlasRegion region = slot.Attachment.GetRegion();
            Material material = region != null && region.page != null ? region.page.rendererObject as Material : null;
            return material != null && material.mainTexture != null ? material.mainTexture.name : null;
        }
    }
}
