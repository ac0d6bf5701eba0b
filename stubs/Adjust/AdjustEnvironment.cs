// Stand-in for com.adjust.sdk.AdjustEnvironment (Adjust SDK for Unity).

namespace com.adjust.sdk
{
    public enum AdjustEnvironment
    {
        Production = 1
    }
}
