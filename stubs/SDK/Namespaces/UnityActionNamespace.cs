// Stand-in for the company SDK namespace TORVILOR.MODULE.UNITYACTION: this placeholder only makes the imported
// namespace exist.

namespace TORVILOR.MODULE.UNITYACTION
{
    internal static class UnityActionNamespace
    {
    }
}
