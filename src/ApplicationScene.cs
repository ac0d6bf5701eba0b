/*
 * Boots the game when its scene object wakes: it turns off Unity logging, sets up the A/B test
 * state, starts the SDKs, checks GDPR consent in a coroutine and attaches the managers the rest of
 * the game uses. Remote config may not be ready at start, so InitRemoveAB runs at once or three
 * seconds later, and InitRemoveAB then starts the statistics helpers through InitMT. The focus and
 * pause callbacks reschedule local notifications and report app activation. GetGDPRFinish lets
 * other code see when the consent check has ended and the banner has been started.
 */
using System;
using System.Collections;
using TORVILOR;
using UnityEngine;
using LIBIISTAT;
using MTUnitySDK;
using TORVILOR.MODULE.UNITYACTION;
using UnityEngine.SocialPlatforms;

public class ApplicationScene: WJApplication
{

    /// <summary>
    /// Set to false when the consent coroutine starts, and set to true only after the coroutine has
    /// settled the status and started the banner.
    /// </summary>
    public static bool GetGDPRFinish { get; private set;}
    static bool GDPRChecked = false;
    protected override void SuperOnAwake()
    {
        base.SuperOnAwake();
        Debug.unityLogger.logEnabled = false;
        #region Init AB Data
        // Android only clears the A/B flag. Other platforms first record the install version on a
        // first run, when the "_MT_INSTALL" preference is still unset (0), and then initialise the
        // A/B type.
        if ((int) GameSetting.AppPlatform == (int) GamePlatform.ANDROID)
        {
           GameData.SetUserABTest (false);
        }
        else
        {
           if(PlayerPrefs.GetInt("_MT_INSTALL", 0) == 0)
           {
               GameData.SetABInitVersion();
           }
          
           GameData.SetUserABTest (false);
           GameData.InitABType();
        }
        #endregion
        Initialize();

        #region GDPR
        // When analytics consent has not been given, Adjust tracking is turned off before any
        // later setup can report through it.
        if(!GameData.GetGDPR_Analytics())
        {
           com.adjust.sdk.Adjust.setEnabled(false);
        }
        StartCoroutine(GetGDPRInfo());
        #endregion

        gameObject.AddComponent<AdsManager>();
        gameObject.AddComponent<LevelDataManager>();
        gameObject.AddComponent<SkinManager>();
        gameObject.AddComponent<MuseumDataManager>();
        GameData.SetLogin();
        Input.multiTouchEnabled = false;
        // The UI root prefab is loaded only when no UIManager exists yet, because the next line
        // calls UIManager.Instance.
        if(UIManager.Instance == null)
        {
            Instantiate(Resources.Load("UI/UIRoot"));
        }
        UIManager.Instance.LoginEventTrack();
        AntiAddictSystem.Create();
    }
#region Initialize

    void OnApplicationFocus(bool isFocus)
    {
        // Pending notifications are cleared in both cases. On return they are no longer wanted. On
        // leaving, the three reminders are cleared and then added again, so they are not scheduled
        // twice.
        if (isFocus)
        {
            WJUtils.ClearAllLocalNotifications();
            Debug.Log(string.Format("ApplicationScene--------进入前台 {0}", DateTime.Now));

        }
        else
        {
			WJUtils.ClearAllLocalNotifications();
            WJUtils.AddCommonLocalNotifications(MessageTemplate.Tem("notify:nextday").Text,
											MessageTemplate.Tem("notify:thirdday").Text,
											MessageTemplate.Tem("notify:fourthday").Text);
												
            Debug.Log(string.Format("ApplicationScene--------进入后台 {0}", DateTime.Now));
        }
		
    }

    void OnApplicationPause(bool pauseStatus)
    {
        if (!pauseStatus)
        {
            FacebookEventHelper.TrackAppActivateEvent();
        }
    }

    void Initialize()
    {
        WJUtils.Start ( "com.example.game", "YOUR_APP_KEY", true );
        SettingReader.ScriptableObject.Language = SystemLanguage.Chinese;
        Social.localUser.Authenticate (success => {
            Debug.Log ("*** Authenticate: success = " + success);
        });
        if (RemoteConfig.IsInited()) {
            Debug.Log ("Remote Config Inited. Go Ahead.");
            InitRemoveAB();
        } else {
            Debug.Log ("Remote Config Not Inited. Delay Init.");
            // Invoke finds the method by its name string, so renaming InitRemoveAB silently stops
            // this delayed call.
            Invoke("InitRemoveAB", 3.0f);
        }
        IapManager.Init (IapManager.SDKType.Adjust);
        WJUtils.OnIapFail += ShopManager.OnShopPurchaseFail;
        WJUtils.SetTorvilorNativeAndroidVersion(2);
        AdjustEventHelper.Init("YOUR_ADJUST_APP_TOKEN", "YOUR_ADJUST_EVENT_TOKEN");
        CrossPromoView.Init();
    }

    void InitMT()
    {
        var packagename = WJUtils.GetPackageName();
        LBStatHelper.CreateInstance<HCGStatHelper>();
        LBStatHelper.Instance.InitMT(packagename, packagename);
        LBStatHelper.GetSubInstance<HCGStatHelper>().DoInit();
        MagicTavernHelper.Init("YOUR_MAGICTAVERN_APP_ID", "YOUR_MAGICTAVERN_APP_SECRET");
        MagicTavernHelper.TriggerAppStartEvent();
    }

    public void InitRemoveAB()
    {
        // For a user in the A/B test, ad timing comes from remote config and confversion picks the
        // mode. If confversion gives the old-user mode, lastconfversion decides again. Example:
        // confversion 1100 gives Mode_OldUser, and lastconfversion 1200 then turns it into
        // Mode_Default.
        if (GameData.GetUserABTest())
       {
           int interstitial_timer = RemoteConfig.GetRemoteConfigIntValue("interstitial_timer");
           int min_level_interstitial = RemoteConfig.GetRemoteConfigIntValue("min_level_interstitial");
           int confversion = RemoteConfig.GetRemoteConfigIntValue("confversion");
           int lastconfversion = RemoteConfig.GetRemoteConfigIntValue("lastconfversion");
           AdsManager.Init(interstitial_timer, min_level_interstitial);
           SetABType(confversion);
           if(GameData.ABGameType == GameData.GameModeType.Mode_OldUser)
           {
                SetABType(lastconfversion);
           }
       }
       // Runs whether or not the A/B branch ran, so the statistics helpers start only after this
       // method is reached.
       InitMT();
    }
    /// <summary>
    /// 1100 --- 新版本老用户
    /// 1200--- 新版本新用户
    /// </summary>
    /// <param name="version"></param>
    void SetABType(int version)
    {
        // Only 1200 gives Mode_Default; 1100 and every other value, including 0, fall through to
        // Mode_OldUser.
        switch(version)
        {
            case 1200:
                GameData.InitABType(GameData.GameModeType.Mode_Default);
                break;
            case 1100:
            default:
                GameData.InitABType(GameData.GameModeType.Mode_OldUser);
                break;
        }
    }

    private IEnumerator GetGDPRInfo()
    {
        GetGDPRFinish = false;
        int requestTimes = 0;
        WJUtils.GDPRConsentStatus status = WJUtils.GetGDPRAdsConsent();
        // Polls while the status is NOT_READY, at most three more times, waiting half a second
        // after each poll, so the wait is about 1.5 seconds at most. A status that is still
        // NOT_READY then goes to the else branch, the same as consent given.
        while(status == WJUtils.GDPRConsentStatus.NOT_READY && requestTimes < 3)
        {
            status = WJUtils.GetGDPRAdsConsent();
            requestTimes ++;
            yield return new WaitForSeconds(0.5f);
        }
		// Only NO_USER_CONSENT marks the player as an EU user. The banner is started in every
		// case, once the status is known.
		if (status == WJUtils.GDPRConsentStatus.NO_USER_CONSENT)
		{
            GDPRChecked = false;
            Debug.Log("===========GDPR User=====");
            GameData.SetGDPR_EUUser(1);
        }
        else
        {
            GDPRChecked = true;
        }

        GetGDPRFinish = true;
        WJUtils.StartBanner();
    }
}
#endregion
