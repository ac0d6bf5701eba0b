// Stand-in helper (not vendor API): what the native side of the company SDK was asked to do
// (notifications, vibration, share, URLs, message boxes, native calls, ads) and the ad/consent state it keeps.
using System.Collections.Generic;

public static class Device
{
    public static readonly List<string> Calls = new List<string>();

    public static bool BannerVisible { get; internal set; }

    public static bool AdsRemoved { get; internal set; }

    // The last value given to WJUtils.setGDPRAdsConsent; null until it is called.
    public static bool? GDPRAdsConsent { get; internal set; }

    // Whether the device is an Android phone with a notch (WJUtils.IsAndroidNotchSupport); a setting of the
    // host and tests, false on a fresh device.
    public static bool AndroidNotch { get; set; }

    public static void Clear()
    {
        Calls.Clear();
    }

    // Back to a fresh device: no calls, banner hidden, ads not removed, no consent given, no video unlocked.
    public static void Reset()
    {
        Calls.Clear();
        BannerVisible = false;
        AdsRemoved = false;
        GDPRAdsConsent = null;
        AndroidNotch = false;
        UnlockedVideoKeys.Clear();
    }

    internal static readonly HashSet<string> UnlockedVideoKeys = new HashSet<string>();

    internal static void Record(string line)
    {
        Calls.Add(line);
    }
}
