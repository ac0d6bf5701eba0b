// Stand-in for com.adjust.sdk.AdjustLogLevel (Adjust SDK for Unity).

namespace com.adjust.sdk
{
    public enum AdjustLogLevel
    {
        Suppress = 7
    }
}
