// Stand-in for com.adjust.sdk.purchase.ADJPVerificationState (Adjust purchase SDK); its extension class
// ADJPVerificationStateExtension is the project's (src/com/adjust/sdk/purchase/ADJPVerificationInfo.cs).

namespace com.adjust.sdk.purchase
{
    public enum ADJPVerificationState
    {
        ADJPVerificationStatePassed = 0,
        ADJPVerificationStateFailed = 1,
        ADJPVerificationStateUnknown = 2,
        ADJPVerificationStateNotVerified = 3
    }
}
