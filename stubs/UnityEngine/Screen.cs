// Stand-in for UnityEngine.Screen (Unity engine): the screen size and density, a 1080×1920 phone at
// 440 dpi.
namespace UnityEngine
{
    public static class Screen
    {
        internal static int s_Width = 1080;
        internal static int s_Height = 1920;
        internal static float s_Dpi = 440f;

        public static int width
        {
            get { return s_Width; }
        }

        public static int height
        {
            get { return s_Height; }
        }

        public static float dpi
        {
            get { return s_Dpi; }
        }

        internal static void Reset()
        {
            s_Width = 1080;
            s_Height = 1920;
            s_Dpi = 440f;
        }
    }
}
