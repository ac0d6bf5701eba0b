// Stand-in for Spine.Unity.SkeletonRenderer (spine-unity 3.6/3.7): the component that holds a live Skeleton
// built from its SkeletonDataAsset (an empty skeleton when it has none), in Awake and again whenever the
// asset was changed since. Data: "skeletonDataAsset", "initialSkinName" (left at "default": no skin set).
// Nothing is drawn.
using System;
using UnityEngine;

namespace Spine.Unity
{
    public class SkeletonRenderer : MonoBehaviour
    {
        [SerializeField]
        internal SkeletonDataAsset skeletonDataAsset;

        [SerializeField]
        internal string initialSkinName = "default";

        [NonSerialized]
        public Skeleton skeleton;

        [NonSerialized]
        private SkeletonDataAsset m_BuiltFrom;

        public Skeleton Skeleton
        {
            get
            {
                Initialize(false);
                return skeleton;
            }
        }

        public SkeletonDataAsset SkeletonDataAsset
        {
            get { return skeletonDataAsset; }
        }

        /// <summary>Unity builds the mesh here; this stand-in only catches up with a changed data asset.</summary>
        public virtual void LateUpdate()
        {
            Initialize(false);
        }

        private void Awake()
        {
            Initialize(true);
        }

        /// <summary>Builds the skeleton (again if overwrite, or if the data asset changed since).</summary>
        internal void Initialize(bool overwrite)
        {
            if (!overwrite && skeleton != null && m_BuiltFrom == skeletonDataAsset)
            {
                return;
            }
            m_BuiltFrom = skeletonDataAsset;
            SkeletonData data = skeletonDataAsset != null ? skeletonDataAsset.GetSkeletonData() : new SkeletonData();
            skeleton = new Skeleton(data);
            if (!string.IsNullOrEmpty(initialSkinName) && initialSkinName != "default")
            {
                Skin skin = data.FindSkin(initialSkinName);
                if (skin != null)
                {
                    skeleton.SetSkin(skin);
                    skeleton.SetSlotsToSetupPose();
                }
            }
            OnSkeletonBuilt(data);
        }

        internal virtual void OnSkeletonBuilt(SkeletonData data)
        {
        }
    }
}
