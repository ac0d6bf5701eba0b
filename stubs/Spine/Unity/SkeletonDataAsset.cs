// Stand-in for Spine.Unity.SkeletonDataAsset (spine-unity 3.6/3.7): the Spine skeleton data in Unity.
// Instead of Spine's exported file it holds a small description that the resource loader fills (JSON
// field names as below); GetSkeletonData builds the SkeletonData from it once.
//
//   "atlasAssets": ["<path of an AtlasAsset>"]        its first material draws every attachment
//   "slots":       [{ "name": "head", "attachment": "head_a" }, ...]
//                  in slot order (the index is the position); "attachment" is the setup attachment, or
//                  null / left out for an empty slot
//   "skins":       [{ "name": "default", "attachments": [{ "slot": "head", "name": "head_a" }, ...] }, ...]
//                  "default" is the default skin; "name" is the attachment's name in the skin
//   "animations":  [{ "name": "run", "duration": 0.8 }, ...]
//   "defaultMix":  seconds (AnimationStateData.DefaultMix of the animation states made from it)
using System;
using UnityEngine;

namespace Spine.Unity
{
    public class SkeletonDataAsset : ScriptableObject
    {
        [Serializable]
        internal class SlotInfo
        {
            public string name;
            public string attachment;
        }

        [Serializable]
        internal class SkinAttachmentInfo
        {
            public string slot;
            public string name;
        }

        [Serializable]
        internal class SkinInfo
        {
            public string name;
            public SkinAttachmentInfo[] attachments = new SkinAttachmentInfo[0];
        }

        [Serializable]
        internal class AnimationInfo
        {
            public string name;
            public float duration;
        }

        public AtlasAsset[] atlasAssets = new AtlasAsset[0];

        [SerializeField]
        internal SlotInfo[] slots = new SlotInfo[0];

        [SerializeField]
        internal SkinInfo[] skins = new SkinInfo[0];

        [SerializeField]
        internal AnimationInfo[] animations = new AnimationInfo[0];

        [SerializeField]
        internal float defaultMix;

        [NonSerialized]
        private SkeletonData m_SkeletonData;

        internal SkeletonData GetSkeletonData()
        {
            if (m_SkeletonData == null)
            {
                m_SkeletonData = Build();
            }
            return m_SkeletonData;
        }

        private SkeletonData Build()
        {
            SkeletonData data = new SkeletonData();
            if (slots != null)
            {
                foreach (SlotInfo slot in slots)
                {
                    string setup = string.IsNullOrEmpty(slot.attachment) ? null : slot.attachment;
                    data.slots.Add(new SlotData(data.slots.Count, slot.name, setup));
                }
            }
            AtlasPage page = FirstPage();
            if (skins != null)
            {
                foreach (SkinInfo info in skins)
                {
                    Skin skin = new Skin(info.name);
                    foreach (SkinAttachmentInfo entry in info.attachments ?? new SkinAttachmentInfo[0])
                    {
                        SlotData slot = data.FindSlot(entry.slot);
                        if (slot == null)
                        {
                            continue;
                        }
                        AtlasRegion region = new AtlasRegion { name = entry.name, page = page };
                        skin.AddAttachment(slot.index, entry.name, new RegionAttachment(entry.name, region));
                    }
                    data.skins.Add(skin);
                    if (info.name == "default")
                    {
                        data.defaultSkin = skin;
                    }
                }
            }
            if (animations != null)
            {
                foreach (AnimationInfo info in animations)
                {
                    data.animations.Add(new Animation(info.name, info.duration));
                }
            }
            return data;
        }

        private AtlasPage FirstPage()
        {
            AtlasPage page = new AtlasPage { name = name };
            if (atlasAssets != null && atlasAssets.Length > 0 && atlasAssets[0] != null)
            {
                Material[] materials = atlasAssets[0].materials;
                if (materials != null && materials.Length > 0)
                {
                    page.rendererObject = materials[0];
                }
            }
            return page;
        }
    }
}
