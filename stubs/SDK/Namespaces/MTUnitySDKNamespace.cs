// Stand-in for the company SDK namespace MTUnitySDK: this placeholder only makes the imported namespace exist.

namespace MTUnitySDK
{
    internal static class MTUnitySDKNamespace
    {
    }
}
