// Stand-in for RenveVanHelper (company analytics SDK): every event goes to TrackedEvents.All;
// IsInited turns true once the stats SDK's init (LBStatHelper.InitMT) has run.
using System;
using System.Globalization;
using System.Text;

public static class RenveVanHelper
{
    public enum ADS_FAILED
    {
        None = 0,
        NotReady = 1,
        NetworkNotReachable = 2,
        UserCancel = 3,
        Cooldown = 4
    }

    public static bool IsInited { get; internal set; }

    public static void Track(string eventName, params object[] args)
    {
        string line = "RenveVan " + eventName;
        string joined = JoinArgs(args);
        if (joined.Length > 0)
        {
            line += " " + joined;
        }
        TrackedEvents.Add(line);
    }

    public static void TrackADS(string adType, int action, int source, ADS_FAILED failed)
    {
        TrackedEvents.Add("RenveVan ads " + adType + "," + action + "," + source + "," + failed);
    }

    public static long ConvertToUnixTimestamp(DateTime dt)
    {
        DateTime epoch = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);
        return (long)(dt.ToUniversalTime() - epoch).TotalSeconds;
    }

    internal static string JoinArgs(object[] args)
    {
        if (args == null)
        {
            return string.Empty;
        }
        StringBuilder builder = new StringBuilder();
        for (int i = 0; i < args.Length; i++)
        {
            if (i > 0)
            {
                builder.Append(',');
            }
            builder.Append(Convert.ToString(args[i], CultureInfo.InvariantCulture));
        }
        return builder.ToString();
    }
}
