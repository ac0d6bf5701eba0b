// Stand-in for UnityEngine.SystemInfo (Unity engine): device capabilities, answered as a current phone would.
namespace UnityEngine
{
    public static class SystemInfo
    {
        public static bool supportsImageEffects
        {
            get { return true; }
        }
    }
}
