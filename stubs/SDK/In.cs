// Stand-in for In (company SDK assertion helper): asserts only in editor builds (UNITY_EDITOR), as .NET's Debug.Assert.
using System.Diagnostics;

public static class In
{
    [Conditional("UNITY_EDITOR")]
    public static void Assert(bool condition)
    {
        Debug.Assert(condition);
    }
}
