// Stand-in for Facebook.Unity.FB (Facebook SDK for Unity): IsInitialized turns true when the company SDK starts
// (WJUtils.Start initialises Facebook).

namespace Facebook.Unity
{
    public static class FB
    {
        public static bool IsInitialized { get; internal set; }
    }
}
