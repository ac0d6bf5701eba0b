// Stand-in for UnityEngine.WaitForSecondsRealtime (Unity engine): waits the given seconds of unscaled time.
namespace UnityEngine
{
    internal class WaitForSecondsRealtime : CustomYieldInstruction
    {
        private readonly double m_Until;

        public WaitForSecondsRealtime(float time)
        {
            m_Until = Time.RealtimeExact + time;
        }

        public override bool keepWaiting
        {
            get { return Time.RealtimeExact < m_Until; }
        }
    }
}
