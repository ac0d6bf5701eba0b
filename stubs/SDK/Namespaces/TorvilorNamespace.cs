// Stand-in for the company SDK namespace Torvilor: this placeholder only makes the imported namespace exist.

namespace Torvilor
{
    internal static class TorvilorNamespace
    {
    }
}
