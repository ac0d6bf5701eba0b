// Stand-in for Spine.SkeletonData (spine-csharp 3.6/3.7): the setup of a skeleton: its slots, skins (the
// one named "default" is the default skin) and animations. Built by SkeletonDataAsset from its data.
using System.Collections.Generic;

namespace Spine
{
    public class SkeletonData
    {
        internal readonly List<SlotData> slots = new List<SlotData>();
        internal readonly List<Skin> skins = new List<Skin>();
        internal readonly List<Animation> animations = new List<Animation>();
        internal Skin defaultSkin;

        internal SkeletonData()
        {
        }

        public Skin FindSkin(string skinName)
        {
            foreach (Skin skin in skins)
            {
                if (skin.name == skinName)
                {
                    return skin;
                }
            }
            return null;
        }

        internal SlotData FindSlot(string slotName)
        {
            foreach (SlotData slot in slots)
            {
                if (slot.Name == slotName)
                {
                    return slot;
                }
            }
            return null;
        }

        internal Animation FindAnimation(string animationName)
        {
            foreach (Animation animation in animations)
            {
                if (animation.name == animationName)
                {
                    return animation;
                }
            }
            return null;
        }
    }
}
