// Stand-in helper (not vendor API): what the native side of the company SDK was asked to do
// (notifications, vibration, share, URLs, message boxes, native calls, ads) and the ad/consent state it keeps;
// AntiAddiction sends the native anti-addiction helper's messages to the game.
using System.Collections.Generic;

public static class Device
{
    public static readonly List<string> Calls = new List<string>();

    public static bool BannerVisible { get; internal set; }

    public static bool AdsRemoved { get; internal set; }

    public static bool CrossPromoVisible { get; internal set; }

    // The last value given to WJUtils.setGDPRAdsConsent; null until it is called.
    public static bool? GDPRAdsConsent { get; internal set; }

    // Whether the device is an Android phone with a notch (WJUtils.IsAndroidNotchSupport); a setting of the
    // host and tests, false on a fresh device.
    public static bool AndroidNotch { get; set; }

    public static void Clear()
    {
        Calls.Clear();
    }

    // Back to a fresh device: no calls, banner and cross-promotion hidden, ads not removed, no consent given,
    // no video unlocked, nothing paid in the store.
    public static void Reset()
    {
        Calls.Clear();
        BannerVisible = false;
        AdsRemoved = false;
        CrossPromoVisible = false;
        GDPRAdsConsent = null;
        AndroidNotch = false;
        UnlockedVideoKeys.Clear();
        NativeStore.Reset();
    }

    // The native anti-addiction helper (ModuHelper) sends a message to the game's AntiAddictSystem object by name,
    // as UnitySendMessage does: "PlayRestricted" (a minor's play time is up), "JuvenilesAntiAddictNotify" (the player
    // is a minor); any other name is refused (false). Nothing happens while that object is missing.
    public static bool AntiAddiction(string message)
    {
        if (message != "PlayRestricted" && message != "JuvenilesAntiAddictNotify")
        {
            return false;
        }
        SendToAntiAddictSystem(message);
        return true;
    }

    // The helper's messages, its answer to an id-auth ("IdAuthFailed", from AndroidJavaObject) too.
    internal static void SendToAntiAddictSystem(string message)
    {
        UnityEngine.GameObject receiver = UnityEngine.GameObject.Find("AntiAddictSystem");
        if (receiver != null)
        {
            receiver.SendMessageInternal(message, null);
        }
    }

    internal static readonly HashSet<string> UnlockedVideoKeys = new HashSet<string>();

    internal static void Record(string line)
    {
        Calls.Add(line);
    }
}
