// Stand-in for UnityEngine.AudioListener (Unity engine): the global volume and pause of all sound.
namespace UnityEngine
{
    public sealed class AudioListener : Behaviour
    {
        private static float s_Volume = 1f;
        private static bool s_Pause;

        public static float volume
        {
            get { return s_Volume; }
            set { s_Volume = value; }
        }

        public static bool pause
        {
            get { return s_Pause; }
            set { s_Pause = value; }
        }
    }
}
