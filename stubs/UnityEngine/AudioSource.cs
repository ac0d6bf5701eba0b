// Stand-in for UnityEngine.AudioSource (Unity engine): plays nothing; keeps volume, mute, loop and a
// playing flag.
namespace UnityEngine
{
    public sealed class AudioSource : Behaviour
    {
        internal float m_Volume = 1f;
        internal bool m_Mute;
        internal bool m_IsPlaying;

        public float volume
        {
            get { return m_Volume; }
            set { m_Volume = Mathf.Clamp01(value); }
        }

        public bool mute
        {
            get { return m_Mute; }
            set { m_Mute = value; }
        }

        public bool isPlaying
        {
            get { return m_IsPlaying; }
        }
    }
}
