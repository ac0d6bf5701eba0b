// Stand-in for Spine.Unity.AnimationReferenceAsset (spine-unity 3.6/3.7): names one animation of a
// SkeletonDataAsset (data: "skeletonDataAsset", "animationName"); Animation finds it, or is null.
using System;
using UnityEngine;

namespace Spine.Unity
{
    public class AnimationReferenceAsset : ScriptableObject
    {
        [SerializeField]
        internal SkeletonDataAsset skeletonDataAsset;

        [SerializeField]
        internal string animationName;

        [NonSerialized]
        private Spine.Animation m_Animation;

        public Spine.Animation Animation
        {
            get
            {
                if (m_Animation == null && skeletonDataAsset != null)
                {
                    m_Animation = skeletonDataAsset.GetSkeletonData().FindAnimation(animationName);
                }
                return m_Animation;
            }
        }
    }
}
