/*
 * Wraps the WJUtils ad SDK for interstitials and rewarded videos. Callers ask through
 * ShowInsertAds or ShowRewardAds, which apply gating checks, keep the ad type and caller callbacks
 * in static fields, and ask the SDK to play. The SDK's start, close and click events, subscribed
 * in Awake, come back to the instance handlers. Those handlers report each stage through
 * RenveVanHelper.TrackADS, run the stored callback once and then clear it. Time_Last_InsertAds is
 * stamped on interstitial start and close and on rewarded close, and ShowInsertAds measures its
 * cooldown from it.
 */
using System;
using UnityEngine;
using UnityEngine.SceneManagement;

public class AdsManager : MonoBehaviour
{
    /// <summary>
    /// Cooldown in seconds, compared with the time elapsed since Time_Last_InsertAds; Awake and
    /// Init both reassign it at runtime.
    /// </summary>
    private static float ADS_CD_INSERT = 22;
    private static float ADS_CD_INSERT_BACK = 300;

    public static bool ShowAdsOnSceneLoaded;
    /// <summary>
    /// The placement that requested the current interstitial; it is sent as the placement id in
    /// every interstitial tracking and click event.
    /// </summary>
    private static EInserType m_InsertType;
    /// <summary>
    /// A realtimeSinceStartup stamp, written by the start and close handlers; being public and
    /// static, it is shared across scenes.
    /// </summary>
    public static float Time_Last_InsertAds;

    /// <summary>
    /// Level index below which ShowInsertAds refuses silently; it stays at its default of 0 until
    /// Init runs.
    /// </summary>
    private static int ADS_START_LEVEL_INSERT;

    /// <summary>
    /// Stage codes passed as the action argument to TrackADS as ints, so the numeric values are
    /// what gets reported.
    /// </summary>
    public enum EActionType
    {
        Play = 1,
        Finish = 2,
        Fail = 3,
        Click = 4
    }

    public enum EAdsType
    {
        interstitial = 0,
        rewardedVideo = 1,
        banner = 2,
        native = 3
    }

    /// <summary>
    /// Interstitial placements; the integer value goes to tracking, so renumbering changes the
    /// reported data.
    /// </summary>
    public enum EInserType
    {
        LevelWin = 1,
        LevelLose = 2,
        LevelReplay = 3,
        OverCountDown = 4,       
        OverNoThanks = 5,

        OverReturnMain = 6,
        LevelWinClickReplay = 7,
        LevelWinClickContinue = 8,
        OverNewSkinNoThanks = 9,

        OverNewMuseumRandomNoThanks = 10,
        OverNewMuseumSlotNoThanks = 11,

        MuseumInterviewNoThanks = 12,
        MuseumTouristNoThanks = 13,
        SaleBundleNoThanks = 14


    }

    /// <summary>
    /// Rewarded placements; the int goes to tracking and the enum name is the placement string
    /// given to the SDK.
    /// </summary>
    public enum ERewardVideoType
    {
        LevelHint = 1,

        GameOverMoreCoin = 2,
        GameOverFailHint = 3,
        VideoGetSkin = 4,
        VideoCoin = 5,
        SkinUnlock = 6,
        SlotMachine = 7,
        MuseumRandomItem = 8,
        MuseumInterview = 9,
        MuseumItemUnlcok = 10,
        MuseumTourist = 11,
        BonusLevelSelect = 12,
        BonusLevelOverNext = 13,
        BonusLevelOverMoreCoin = 14,
        GamePlaySkip = 15,
        GameOverSkip = 16,
        Mt110Continue = 17,
        Mt110Skip = 18,
        SinbadEarnTimes = 19,
        WinMoreCoin = 20

    }

    private static ERewardVideoType m_RewardVideoType;

    /// <summary>
    /// Callbacks of the latest request; the matching SDK handler invokes each at most once and then
    /// nulls it.
    /// </summary>
    private static Action RewardStartHandle;
    private static Action<bool> RewardCloseHandle;

    private static Action InsertStartHandle;
    private static Action InsertCloseHandle;

    /// <summary>
    /// One-shot hook: OnSceneLoaded runs it after the next scene load and then clears it, so it
    /// must be assigned again for each load.
    /// </summary>
    public static Action OnSceneLoadAds;

    /// <summary>
    /// The SDK events are wired per instance, but the handlers read and write only the static
    /// request state.
    /// </summary>
    private void Awake()
    {
        SceneManager.sceneLoaded += OnSceneLoaded;
        WJUtils.onInterstitialStart += OnInserAdsStart;
        WJUtils.onInterstitialStop += OnInserAdsClose;

        WJUtils.OnGetFreeRewardVideoStart += OnRewardAdsStart;
        WJUtils.OnGetFreeRewardVideoClose += OnRewardAdsClose;
        WJUtils.onAdsClick += OnAdsClick;

        ADS_CD_INSERT = 0;
    }

    private void OnSceneLoaded(UnityEngine.SceneManagement.Scene scene, UnityEngine.SceneManagement.LoadSceneMode mode)
    {
        if(OnSceneLoadAds != null)
        {
            OnSceneLoadAds();
            OnSceneLoadAds = null;
        }
    }

    /// <summary>
    /// Sets the level from which interstitials are allowed.
    /// </summary>
    public static void Init(float insertCD, int insertLevel)
    {
        ADS_CD_INSERT = insertCD;
        ADS_START_LEVEL_INSERT = insertLevel;
        ADS_CD_INSERT = 0;
    }

    /// <summary>
    /// Placement id reported for native ad clicks.
    /// </summary>
    private static GarverenAdsSource m_GarverenAdsSource;

    public enum GarverenAdsSource
    {
        WinOver = 1,
        FailOver = 2,
        Pause = 3
    }    

    /// <summary>
    /// Returns true only when the show request reached the SDK. Checks run in order: no-ads, level
    /// threshold, cooldown, network, readiness. The first two return quietly, and the last three
    /// log a failure reason. The type and callbacks are stored before the cooldown check, so a
    /// refused request still replaces the earlier callbacks.
    /// </summary>
    public static bool ShowInsertAds(EInserType type, Action onInsertStart = null, Action onInsertClose = null)
    {
        if (GameData.GetNoAds())
        {
            return false;
        }

        if(GameData.GetLevelIndex() < ADS_START_LEVEL_INSERT)
        {
            return false;
        }

        m_InsertType = type;

        InsertStartHandle = onInsertStart;
        InsertCloseHandle = onInsertClose;

        // The cooldown applies only when both GDPR flags are true. Example with a 22 s cooldown:
        // if the last stamp is at 100 s, a call at 115 s gives 15 < 22 and fails with Cooldown,
        // while a call at 123 s passes.
        if (Time.realtimeSinceStartup - Time_Last_InsertAds < ADS_CD_INSERT && GameData.GetGDPR_ADS() && GameData.GetGDPR_Analytics())
        {
            RenveVanHelper.TrackADS(EAdsType.interstitial.ToString(), (int)EActionType.Fail, (int)m_InsertType, RenveVanHelper.ADS_FAILED.Cooldown);
            return false;
        }
        if (Application.internetReachability == NetworkReachability.NotReachable)
        {
            RenveVanHelper.TrackADS(EAdsType.interstitial.ToString(), (int)EActionType.Fail, (int)m_InsertType, RenveVanHelper.ADS_FAILED.NetworkNotReachable);
            return false;
        }
        
        Debug.Log("$$$$$===ShowInsertAds= " + m_InsertType + "===" + Time.realtimeSinceStartup + "==Time_Last_InsertAds=" + Time_Last_InsertAds);
        // Readiness is asked of WJUtils, but the show goes through Common.ShowInterstitial; the
        // SDK's start event then runs OnInserAdsStart.
        if ( WJUtils.IsInterstitialReady())
        {
            Common.ShowInterstitial();
            return true;
        }
        else
        {
            RenveVanHelper.TrackADS(EAdsType.interstitial.ToString(), (int)EActionType.Fail, (int)m_InsertType, RenveVanHelper.ADS_FAILED.NotReady);
            return false;
        }
    }

    /// <summary>
    /// Returns true once the SDK is told to play; onRewardClose later receives whether the video
    /// was fully watched. On failure, onOpenMsg runs first and a localized floating tip appears,
    /// key 1030 when offline and 1032 when not ready.
    /// </summary>
    public static bool ShowRewardAds(ERewardVideoType type, Action onRewardStart, Action<bool> onRewardClose, Action onOpenMsg = null,Action onCoseMsg = null)
    {
        m_RewardVideoType = type;

        RewardStartHandle = onRewardStart;
        RewardCloseHandle = onRewardClose;

        if (Application.internetReachability == NetworkReachability.NotReachable)
        {
            if (onOpenMsg != null)
                onOpenMsg();

            UIManager.Instance.CreatFloatingTips(LocalizationSetting.Instance.GetString("1030"));
            RenveVanHelper.TrackADS(EAdsType.rewardedVideo.ToString(), (int)EActionType.Fail, (int)m_RewardVideoType, RenveVanHelper.ADS_FAILED.NetworkNotReachable);

            return false;
        }

        if ( WJUtils.IsGetFreeRewardVideoReady(false, string.Empty))
        {
            // The enum name, for example LevelHint, is the placement string given to the SDK.
            WJUtils.PlayGetFreeRewardVideo(type.ToString(), true);
            return true;
        }
        else
        {
            if (onOpenMsg != null)
                onOpenMsg();

            UIManager.Instance.CreatFloatingTips(LocalizationSetting.Instance.GetString("1032"));
            RenveVanHelper.TrackADS(EAdsType.rewardedVideo.ToString(), (int)EActionType.Fail, (int)m_RewardVideoType, RenveVanHelper.ADS_FAILED.NotReady);
            return false;
        }
    }

    /// <summary>
    /// Runs the caller's start callback, clears it so it fires once, then stamps the cooldown
    /// clock.
    /// </summary>
    private void OnInserAdsStart()
    {
        RenveVanHelper.TrackADS(EAdsType.interstitial.ToString(), (int)EActionType.Play, (int)m_InsertType, RenveVanHelper.ADS_FAILED.None);
        GameData.Track_AF_WatchInterTimes();

        Debug.Log("$$$$$===OnInserAdsStart= " + m_InsertType + "===" + Time.realtimeSinceStartup + "==Time_Last_InsertAds=" + Time_Last_InsertAds);
        
        if (InsertStartHandle != null)
            InsertStartHandle();

        InsertStartHandle = null;
        Time_Last_InsertAds = Time.realtimeSinceStartup;
    }

    /// <summary>
    /// Stamps again on close, so the cooldown counts from when the ad was dismissed rather than
    /// when it began.
    /// </summary>
    private void OnInserAdsClose()
    {
        RenveVanHelper.TrackADS(EAdsType.interstitial.ToString(), (int)EActionType.Finish, (int)m_InsertType, RenveVanHelper.ADS_FAILED.None);

        Debug.Log("$$$$$===OnInserAdsClose= " + m_InsertType + "===" + Time.realtimeSinceStartup + "==Time_Last_InsertAds=" + Time_Last_InsertAds);
        
        if (InsertCloseHandle != null)
            InsertCloseHandle();
        InsertCloseHandle = null;
        Time_Last_InsertAds = Time.realtimeSinceStartup;

    }

    private void OnRewardAdsStart(string getFreeLockKey, int rewarded)
    {
        RenveVanHelper.TrackADS(EAdsType.rewardedVideo.ToString(), (int)EActionType.Play, (int)m_RewardVideoType, RenveVanHelper.ADS_FAILED.None);

        GameData.Track_AF_WatchVideoTimes();

        if (RewardStartHandle != null)
            RewardStartHandle();
        RewardStartHandle = null;

        Debug.Log("$$$$$===OnRewardAdsStart: " + Time.realtimeSinceStartup + "===" + Time_Last_InsertAds);
    }

    /// <summary>
    /// The reward decision comes from the SDK unlock state for the key, not from the rewarded
    /// argument. Stamping Time_Last_InsertAds here also makes a rewarded video delay the next
    /// interstitial.
    /// </summary>
    private void OnRewardAdsClose(string getFreeLockKey, int rewarded)
    {
        bool watchedAll = WJUtils.IsGetFreeUnlocked(getFreeLockKey);

        if (watchedAll)
        {
            RenveVanHelper.TrackADS(EAdsType.rewardedVideo.ToString(), (int)EActionType.Finish, (int)m_RewardVideoType, RenveVanHelper.ADS_FAILED.None);
        }
        else
        {
            RenveVanHelper.TrackADS(EAdsType.rewardedVideo.ToString(), (int)EActionType.Fail, (int)m_RewardVideoType, RenveVanHelper.ADS_FAILED.UserCancel);
        }

        Time_Last_InsertAds = Time.realtimeSinceStartup;
        if (RewardCloseHandle != null)
            RewardCloseHandle(watchedAll);
        RewardCloseHandle = null;

        Debug.Log("$$$$$===OnRewardAdsClose: " + getFreeLockKey + "===" + WJUtils.IsGetFreeUnlocked(getFreeLockKey) + Time.realtimeSinceStartup + "===" + Time_Last_InsertAds);
    }

    /// <summary>
    /// SDK action codes are 1 for banner (placement 1), 2 for interstitial, 3 for rewarded video
    /// (also counted in GameData) and 6 for native; any other code is only logged.
    /// </summary>
    private void OnAdsClick(int action)
    {
        Debug.Log("$$$$$===OnAdsClick: " + action);
        if (action == 1)
        {
            RenveVanHelper.TrackADS(EAdsType.banner.ToString(), (int)EActionType.Click, 1, RenveVanHelper.ADS_FAILED.None);
        }
        else if (action == 2)
        {
            RenveVanHelper.TrackADS(EAdsType.interstitial.ToString(), (int)EActionType.Click, (int)m_InsertType, RenveVanHelper.ADS_FAILED.None);
        }
        else if (action == 3)
        {
            RenveVanHelper.TrackADS(EAdsType.rewardedVideo.ToString(), (int)EActionType.Click, (int)m_RewardVideoType, RenveVanHelper.ADS_FAILED.None);
            GameData.Track_AF_ClickVideoTimes();
        }
        else if (action == 6)
        {
            RenveVanHelper.TrackADS(EAdsType.native.ToString(), (int)EActionType.Click, (int)m_GarverenAdsSource, RenveVanHelper.ADS_FAILED.None);
        }
    }
}
