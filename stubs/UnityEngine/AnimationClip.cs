// Stand-in for UnityEngine.AnimationClip (Unity engine): a named clip with a length (from the prefab
// data); it holds no curves.
namespace UnityEngine
{
    public sealed class AnimationClip : Motion
    {
        internal float m_Length;

        public float length
        {
            get { return m_Length; }
        }
    }
}
