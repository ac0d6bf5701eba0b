// Stand-in for UnityEngine.AnimatorStateInfo (Unity engine): what a StateMachineBehaviour is told about
// the state it runs in.
namespace UnityEngine
{
    public struct AnimatorStateInfo
    {
        private readonly string m_Name;
        private readonly float m_Length;
        private readonly float m_NormalizedTime;

        internal AnimatorStateInfo(string name, float length, float normalizedTime)
        {
            m_Name = name;
            m_Length = length;
            m_NormalizedTime = normalizedTime;
        }

        /// <summary>Time in the state over its length (1 = one full pass).</summary>
        internal float normalizedTime
        {
            get { return m_NormalizedTime; }
        }
    }
}
