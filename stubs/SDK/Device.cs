// Stand-in helper (not vendor API): what the native side of the company SDK was asked to do
// (notifications, vibration, share, URLs, message boxes, native calls, ads) and the ad/consent state it keeps;
// AntiAddiction sends the native anti-addiction helper's messages to the game; TapAd taps the ad being shown.
using System.Collections.Generic;
using System.IO;

public static class Device
{
    public static readonly List<string> Calls = new List<string>();

    public static bool BannerVisible { get; internal set; }

    // Whether ads were removed (WJUtils.RemoveAds, SetAdsRemoved): the SDK keeps it natively across starts, here as
    // the file ads_removed in Application.persistentDataPath.
    public static bool AdsRemoved
    {
        get { return File.Exists(AdsRemovedFile); }
        internal set
        {
            if (value)
            {
                File.WriteAllText(AdsRemovedFile, "1");
            }
            else
            {
                File.Delete(AdsRemovedFile);
            }
        }
    }

    private static string AdsRemovedFile
    {
        get { return Path.Combine(UnityEngine.Application.persistentDataPath, "ads_removed"); }
    }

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

    // Back to a fresh device: no calls, banner and cross-promotion hidden, no consent given, no video unlocked,
    // nothing paid in the store (what the SDK saved stays in the data folder: a fresh device has a fresh one).
    public static void Reset()
    {
        Calls.Clear();
        BannerVisible = false;
        CrossPromoVisible = false;
        GDPRAdsConsent = null;
        AndroidNotch = false;
        UnlockedVideoKeys.Clear();
        FullScreenAd = 0;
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

    // The interstitial (2) or rewarded video (3) shown last, kept for one tap: the stand-in plays them at once, so
    // the last one stands for the ad on screen; 0 when none.
    internal static int FullScreenAd;

    // A tap on the ad being shown: the interstitial or video shown last, once, else the banner (1) while visible; the
    // SDK raises its click event with the ad's code. False when no ad is shown.
    public static bool TapAd()
    {
        int action = FullScreenAd != 0 ? FullScreenAd : BannerVisible ? 1 : 0;
        FullScreenAd = 0;
        if (action == 0)
        {
            return false;
        }
        WJUtils.RaiseAdsClick(action);
        return true;
    }

    internal static readonly HashSet<string> UnlockedVideoKeys = new HashSet<string>();

    internal static void Record(string line)
    {
        Calls.Add(line);
    }
}
