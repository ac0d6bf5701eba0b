// Stand-in for com.adjust.sdk.purchase.ADJPEnvironment (Adjust purchase SDK).

namespace com.adjust.sdk.purchase
{
    public enum ADJPEnvironment
    {
        Production = 1
    }
}
