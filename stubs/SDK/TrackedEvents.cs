// Stand-in helper (not vendor API): the one shared list of analytics events sent through the SDK
// stand-ins (RenveVan, LBStat/HCGStat, MagicTavern, EventTracking, Facebook, Adjust); the host prints it, tests read it.
using System.Collections.Generic;

public static class TrackedEvents
{
    public static readonly List<string> All = new List<string>();

    public static void Clear()
    {
        All.Clear();
    }

    internal static void Add(string line)
    {
        All.Add(line);
    }
}
