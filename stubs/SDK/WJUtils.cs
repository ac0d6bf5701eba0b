// Stand-in for WJUtils (company SDK: ads, device, notifications, native bridge). Ads are ready only while the
// network is reachable and play at once; device calls are recorded in Device.Calls; GDPR status comes from GAME_GDPR.
using System;
using System.IO;
using UnityEngine;

public static class WJUtils
{
    public enum GDPRConsentStatus
    {
        NOT_READY = 0,
        NO_USER_CONSENT = 1,
        // Not used by the game's code: what GAME_GDPR unset means (a user outside the EU, no consent window).
        NOT_REQUIRED = 2
    }

    public static event Action onInterstitialStart;
    public static event Action onInterstitialStop;
    public static event Action<string, int> OnGetFreeRewardVideoStart;
    public static event Action<string, int> OnGetFreeRewardVideoClose;
    public static event Action<int> onAdsClick;
    public static event Action<string> OnIapFail;

    // ---- SDK start, settings

    public static void Start(string a, string b, bool c)
    {
        Device.Record("Start " + a + "," + b + "," + c);
        Facebook.Unity.FB.IsInitialized = true;
    }

    public static void SetTorvilorNativeAndroidVersion(int v)
    {
        Device.Record("SetTorvilorNativeAndroidVersion " + v);
    }

    public static GDPRConsentStatus GetGDPRAdsConsent()
    {
        string setting = Environment.GetEnvironmentVariable("GAME_GDPR");
        GDPRConsentStatus status;
        if (!string.IsNullOrEmpty(setting)
            && Enum.TryParse(setting.Trim(), true, out status)
            && Enum.IsDefined(typeof(GDPRConsentStatus), status))
        {
            return status;
        }
        return GDPRConsentStatus.NOT_REQUIRED;
    }

    public static void setGDPRAdsConsent(bool v)
    {
        Device.GDPRAdsConsent = v;
        Device.Record("setGDPRAdsConsent " + v);
    }

    // ---- Ads

    public static bool IsInterstitialReady()
    {
        return IsNetworkAvailable() && !Device.AdsRemoved;
    }

    // Raises the interstitial's start and stop at once (Common.ShowInterstitial; callers ask IsInterstitialReady first).
    internal static void ShowInterstitial()
    {
        Device.Record("ShowInterstitial");
        Device.FullScreenAd = 2;
        if (onInterstitialStart != null)
        {
            onInterstitialStart();
        }
        if (onInterstitialStop != null)
        {
            onInterstitialStop();
        }
    }

    public static bool IsGetFreeRewardVideoReady(bool a, string b)
    {
        return IsNetworkAvailable();
    }

    // The video is watched to the end: start, the key is unlocked, close (the int argument 1 = rewarded).
    public static void PlayGetFreeRewardVideo(string key, bool b)
    {
        Device.Record("PlayGetFreeRewardVideo " + key);
        Device.FullScreenAd = 3;
        Device.UnlockedVideoKeys.Remove(key);
        if (OnGetFreeRewardVideoStart != null)
        {
            OnGetFreeRewardVideoStart(key, 1);
        }
        Device.UnlockedVideoKeys.Add(key);
        if (OnGetFreeRewardVideoClose != null)
        {
            OnGetFreeRewardVideoClose(key, 1);
        }
    }

    // True once a video for this key has been watched to the end.
    public static bool IsGetFreeUnlocked(string key)
    {
        return key != null && Device.UnlockedVideoKeys.Contains(key);
    }

    public static void StartBanner()
    {
        ShowBanner("StartBanner");
    }

    // Makes the banner visible unless ads were removed (Common.ShowBanner, StartBanner).
    internal static void ShowBanner(string how)
    {
        if (Device.AdsRemoved)
        {
            return;
        }
        Device.Record(how);
        Device.BannerVisible = true;
    }

    public static void HideAds()
    {
        Device.Record("HideAds");
        Device.BannerVisible = false;
    }

    public static bool IsAdsVisible()
    {
        return Device.BannerVisible;
    }

    public static void RemoveAds()
    {
        Device.Record("RemoveAds");
        Device.AdsRemoved = true;
        Device.BannerVisible = false;
    }

    public static void SetAdsRemoved(bool v)
    {
        Device.Record("SetAdsRemoved " + v);
        Device.AdsRemoved = v;
        if (v)
        {
            Device.BannerVisible = false;
        }
    }

    internal static void RaiseAdsClick(int action)
    {
        if (onAdsClick != null)
        {
            onAdsClick(action);
        }
    }

    internal static void RaiseIapFail(string reason)
    {
        if (OnIapFail != null)
        {
            OnIapFail(reason);
        }
    }

    // ---- Device

    public static void AddCommonLocalNotifications(string nextDay, string thirdDay, string fourthDay)
    {
        Device.Record("AddCommonLocalNotifications " + nextDay + "|" + thirdDay + "|" + fourthDay);
    }

    public static void ClearAllLocalNotifications()
    {
        Device.Record("ClearAllLocalNotifications");
    }

    public static void RegisterNotification()
    {
        Device.Record("RegisterNotification");
    }

    public static void PlayUIImpactFeedback(int intensity)
    {
        Device.Record("PlayUIImpactFeedback " + intensity);
    }

    public static void SharePhoto(string a, string b, string c)
    {
        Device.Record("SharePhoto " + a + "|" + b + "|" + c);
    }

    public static void OpenURL(string url, bool b)
    {
        Device.Record("OpenURL " + url);
    }

    public static void ShowMessageBox(string msg)
    {
        Device.Record("ShowMessageBox " + msg);
    }

    public static void CallAction_Void(int action, string param)
    {
        Device.Record("CallAction_Void " + action + "," + param);
    }

    // Action 148 asks the SDK's remote config for the rate prompt's setting. The remote config server is
    // not here: the stand-in serves it from the game's store/remoteconfig.plist (ConfigId "five_star_rate").
    public static string CallAction_Retstr(int action)
    {
        Device.Record("CallAction_Retstr " + action);
        string plist = action == 148 ? ReadStreamingAssetsFileAllText("store/remoteconfig.plist") : null;
        if (plist != null)
        {
            foreach (object entry in (System.Collections.Generic.List<object>)PlistCS.Plist.readPlist(System.Text.Encoding.UTF8.GetBytes(plist)))
            {
                var config = (System.Collections.Generic.Dictionary<string, object>)entry;
                if ((string)config["ConfigId"] == "five_star_rate")
                {
                    return (string)config["DefaultValue"];
                }
            }
        }
        return string.Empty;
    }

    public static void FirstTimeRating(string a, string b, string c)
    {
        Device.Record("FirstTimeRating " + a + "|" + b + "|" + c);
    }

    public static bool IsAndroidNotchSupport()
    {
        return Device.AndroidNotch;
    }

    public static string GetDeviceUID()
    {
        string path = Path.Combine(Application.persistentDataPath, "device_uid.txt");
        if (File.Exists(path))
        {
            string saved = File.ReadAllText(path).Trim();
            if (saved.Length >= 6)
            {
                return saved;
            }
        }
        string uid = Guid.NewGuid().ToString("N");
        Directory.CreateDirectory(Path.GetDirectoryName(path));
        File.WriteAllText(path, uid);
        return uid;
    }

    public static string GetDeviceType()
    {
        return "stand-in";
    }

    public static string GetPackageName()
    {
        return "com.example.game";
    }

    public static string GetCachesFolderPath(string sub)
    {
        string path = Application.persistentDataPath.TrimEnd('/') + "/Caches/" + (sub ?? string.Empty);
        if (!path.EndsWith("/"))
        {
            path += "/";
        }
        Directory.CreateDirectory(path);
        return path;
    }

    public static bool IsNetworkAvailable()
    {
        return Application.internetReachability != NetworkReachability.NotReachable;
    }

    public static string ReadStreamingAssetsFileAllText(string path)
    {
        string full = Path.Combine(AppContext.BaseDirectory, "StreamingAssets", path);
        if (!File.Exists(full))
        {
            return null;
        }
        return File.ReadAllText(full);
    }
}
