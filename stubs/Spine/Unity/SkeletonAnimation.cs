// Stand-in for Spine.Unity.SkeletonAnimation (spine-unity 3.6/3.7): a SkeletonRenderer driven by a Spine
// AnimationState (made with the skeleton); Update(deltaTime) advances the state's track times.
using System;

namespace Spine.Unity
{
    public class SkeletonAnimation : SkeletonRenderer
    {
        [NonSerialized]
        private AnimationState m_State;

        public AnimationState AnimationState
        {
            get
            {
                Initialize(false);
                return m_State;
            }
        }

        public void Update(float deltaTime)
        {
            Initialize(false);
            m_State.Update(deltaTime);
        }

        internal override void OnSkeletonBuilt(SkeletonData data)
        {
            AnimationStateData stateData = new AnimationStateData(data);
            stateData.DefaultMix = skeletonDataAsset != null ? skeletonDataAsset.defaultMix : 0f;
            m_State = new AnimationState(stateData);
        }
    }
}
