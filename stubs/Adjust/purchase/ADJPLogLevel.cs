// Stand-in for com.adjust.sdk.purchase.ADJPLogLevel (Adjust purchase SDK).

namespace com.adjust.sdk.purchase
{
    public enum ADJPLogLevel
    {
        Error = 5
    }
}
