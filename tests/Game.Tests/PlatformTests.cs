using System;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

public class PlatformTests : GameTest
{
    private static string TextAt(string path)
    {
        // Throws if the path finds nothing or the object has no Text, which fails the test at the
        // lookup rather than at the comparison.
        return Host.Find(path).GetComponent<Text>().text;
    }

    private static string[] Notifications()
    {
        // Matches by substring, so both clearing and adding notification calls are kept, in the
        // order the device recorded them.
        return Device.Calls.Where(c => c.Contains("LocalNotifications")).ToArray();
    }

    // Saved data of a player who has seen the opening: a start goes to the main menu.
    private void MainMenu()
    {
        SavedData("\"CutScenes_Opening\": 1");
    }

    [Fact]
    public void SettingsSwitchesChangePersistAndTheSoundAndVibrationFollow()
    {
        MainMenu();
        Launch();
        Click("Btn_Setting");
        Assert.Equal("Setting", Host.Windows().Last());
        Assert.NotNull(Host.Find("Setting/Audio/On"));
        // Clearing here means the impact-feedback check below sees only calls made by the three
        // switch clicks.
        Device.Calls.Clear();

        Click("Setting/Vibrate/On");
        Click("Setting/BGM/On");
        // The count is taken before Audio is switched off, so an unchanged count proves the Audio
        // click itself played no button sound.
        int played = Common.PlayedSounds.Count;
        Click("Setting/Audio/On");
        Assert.True(WJSound2D.MuteSoundEffect && WJSound2D.MuteBackground && WJSound2D.BgAudioSource.mute);
        Assert.False(GameData.GetVibrate());
        // Muted and without vibration, the switches' own button sound and feedback are not played.
        Assert.Equal(played, Common.PlayedSounds.Count);
        Assert.DoesNotContain(Device.Calls, c => c.StartsWith("PlayUIImpactFeedback"));

        Click("Setting/Btn_Privacy");
        Assert.Contains("OpenURL https://www.studio.example/privacy_policy_zh.html", Device.Calls);
        // Restore is hidden in this build: the test shows its button to reach the handler, which asks
        // the store and waits for its answer (nothing was bought, so nothing is restored).
        IapManager.restoreFinishDelegate = null;
        Window<UISetting>(EUIName.Setting).Btn_Restore.gameObject.SetActive(true);
        Click("Setting/Btn_Restore");
        Assert.NotNull(IapManager.restoreFinishDelegate);
        Assert.Contains("Store Restore", Device.Calls);
        Assert.DoesNotContain("FloatingTips", Host.Windows());
        Click("Setting/Btn_Close");
        Assert.Equal("MainMenu", Host.Windows().Last());

        // A later start shows the saved switches.
        Engine.Reset();
        Launch();
        Click("Btn_Setting");
        Assert.Null(Host.Find("Setting/Audio/On"));
        Assert.Null(Host.Find("Setting/Vibrate/On"));
        // Skip(played) looks only at sounds after the first session's count; with BGM saved off,
        // the relaunch must not start the background track.
        Assert.DoesNotContain("Common:bg", Common.PlayedSounds.Skip(played));
        Click("Setting/Audio/Off");
        Click("Setting/Vibrate/Off");
        Assert.Contains("Common:button", Common.PlayedSounds.Skip(played));
        // The value 1 comes from the click that turns vibration back on, which already gives
        // feedback.
        Assert.Contains("PlayUIImpactFeedback 1", Device.Calls);
        Assert.NotNull(Host.Find("Setting/Audio/On"));
    }

    [Fact]
    public void AConsentLeftOffIsSavedPassedOnTrackedAndWarnedOfOnTheMenu()
    {
        // The environment variable makes the launch open the consent window instead of going
        // straight to the menu.
        Environment.SetEnvironmentVariable("GAME_GDPR", "NO_USER_CONSENT");
        SavedData("\"CutScenes_Opening\": 1, \"LevelIndex\": 1");
        Launch();
        Click("GDPR/Page0/Btn_Next");
        Click("GDPR/Page1/Btn_Next");
        // Losing and regaining focus while the consent window is open is what produces the gdpr 4
        // event asserted next.
        Engine.Focus(false);
        Engine.Focus(true);
        Assert.Contains("RenveVan gdpr 4", TrackedEvents.All);

        Click("GDPR/Page2/Toggle_Ads");
        Assert.NotNull(Host.Find("Toggle_Ads/Off"));
        // With a consent off, Accept asks again on page 3, whose Accept goes back to the toggles.
        Click("GDPR/Page2/Btn_Accept");
        Click("GDPR/Page3/Btn_Accept");
        Click("GDPR/Page2/Btn_Accept");
        Click("GDPR/Page3/Btn_Next");
        Host.Wait(1);
        Assert.False(GameData.GetGDPR_ADS());
        Assert.True(GameData.GetGDPR_Analytics());
        Assert.False(Device.GDPRAdsConsent);
        // The saved choice reaches three places: GameData, the device consent flag and the gdpr 1
        // event.
        Assert.Contains("RenveVan gdpr 1", TrackedEvents.All);

        Assert.Contains("GDPRTips", Host.Windows());
        Assert.Null(Host.Find("Btn_GDPRWarning"));
        // The warning button appears only after the tips window has closed on its own within these
        // five seconds.
        Host.Wait(5);
        Assert.DoesNotContain("GDPRTips", Host.Windows());
        Click("Btn_GDPRWarning");
        Assert.Equal("GDPR", Host.Windows().Last());
        Assert.NotNull(Host.Find("GDPR/Page2/Toggle_Ads/Off"));
        Assert.Null(Host.Find("Btn_GDPRWarning"));

        // With analytics saved off as well, leaving the app while the window is open tracks nothing.
        Click("GDPR/Page2/Toggle_Analytics");
        Click("GDPR/Page2/Btn_Accept");
        Click("GDPR/Page3/Btn_Next");
        Assert.False(GameData.GetGDPR_Analytics());
        Host.Wait(6);
        Click("Btn_GDPRWarning");
        Engine.Focus(false);
        Engine.Focus(true);
        // Assert.Single proves the focus change with analytics off added no second gdpr 4, leaving
        // only the one from before the choice.
        Assert.Single(TrackedEvents.All, "RenveVan gdpr 4");

        // In a level neither the tips nor the warning button show.
        Click("GDPR/Page2/Btn_Accept");
        Click("GDPR/Page3/Btn_Next");
        // LevelIndex 1 in the saved data makes Start load Level2, as the next assertion checks.
        Click("Btn_StartGame");
        Host.Wait(6);
        Assert.Equal("Level2", Scene);
        Assert.DoesNotContain("GDPRTips", Host.Windows());
        Assert.Null(Host.Find("Btn_GDPRWarning"));
    }

    [Fact]
    public void TheConsentWarningHidesInTheCutScene()
    {
        Environment.SetEnvironmentVariable("GAME_GDPR", "NO_USER_CONSENT");
        // No saved data, so the choice leads into the opening cut scene rather than the menu.
        Launch();
        Click("GDPR/Page0/Btn_Next");
        Click("GDPR/Page1/Btn_Next");
        Click("GDPR/Page2/Toggle_Analytics");
        Click("GDPR/Page2/Btn_Accept");
        Click("GDPR/Page3/Btn_Next");
        Host.Wait(1);
        Assert.Equal("CutScene", Scene);
        // Analytics was allowed before the choice, so the choice (ads only) is still tracked.
        Assert.Contains("RenveVan gdpr 2", TrackedEvents.All);
        Assert.False(GameData.GetGDPR_Analytics());
        // Five seconds is long enough for the warning button to have appeared on the menu, so its
        // absence here is due to the cut scene.
        Host.Wait(5);
        Assert.Null(Host.Find("Btn_GDPRWarning"));
    }

    [Fact]
    public void TextsSpritesFontsAndTheDefaultNameFollowTheLanguage()
    {
        MainMenu();
        Launch();
        // The language is global, so the finally block resets it to Chinese even when an assertion
        // fails.
        try
        {
            Assert.Equal("玩家", GameData.GetPlayerName());
            Click("Btn_Setting");
            Assert.Equal("隐私政策", TextAt("Btn_Privacy/Label"));
            Assert.Equal("Chinese", Host.Find("Btn_Privacy/Label").GetComponent<Text>().font.name);
            Assert.Equal("Setting_Chinese", Host.Find("Setting/Im_Title").GetComponent<Image>().sprite.name);

            TORVILOR.SettingReader.ScriptableObject.Language = SystemLanguage.English;
            // The default player name is read at call time, so it follows the language switch
            // without a relaunch.
            Assert.Equal("Player", GameData.GetPlayerName());
            Click("Setting/Btn_Close");
            // Closing and reopening Settings shows that open windows and new ones both pick up
            // English texts and sprites.
            Assert.Equal("Level 1", TextAt("Btn_StartGame/Label_LevelNum"));
            Click("Btn_Setting");
            Assert.Equal("Privacy Policy", TextAt("Btn_Privacy/Label"));
            Assert.Equal("Setting_English", Host.Find("Setting/Im_Title").GetComponent<Image>().sprite.name);
            // The font is chosen when the setting loads.
            Assert.Equal("English", UnityEngine.Object.Instantiate(LocalizationSetting.Instance).LocalizationFont.name);

            // Another language falls back to the default, English.
            TORVILOR.SettingReader.ScriptableObject.Language = (SystemLanguage)14; // French
            // GetString returns the English text for an unsupported language rather than an empty
            // or missing value.
            Assert.Equal("OK", LocalizationSetting.Instance.GetString("1016"));
            Assert.Equal("Player", GameData.GetPlayerName());
        }
        finally
        {
            TORVILOR.SettingReader.ScriptableObject.Language = SystemLanguage.Chinese;
        }
    }

    [Fact]
    public void TheRealNameFormRefusesEmptyFieldsThenShowsTheHelpersFailureAndLogoutAsksToClear()
    {
        MainMenu();
        Launch();
        Click("Btn_Setting");
        // The certification buttons are hidden in this build: the test shows them to reach their handlers.
        Window<UISetting>(EUIName.Setting).Root_Certification.SetActive(true);
        Click("Root_Certification/Btn_Certification");
        Assert.Equal("实名认证", TextAt("Certification/Label_Title"));

        Click("Root_RealName/Btn_Sure");
        // With both fields empty the form stays open and only shows a tip; the tip is gone 1.6
        // seconds later.
        Assert.Equal("请输入真实姓名和身份证号", Window<UIFloatingTips>(EUIName.FloatingTips).Label_Info.text);
        Assert.Contains("Certification", Host.Windows());
        Host.Wait(1.6f);
        Assert.DoesNotContain("FloatingTips", Host.Windows());

        // EndEdit sets each input's final text the way a player finishing an edit would, which the
        // form reads on Sure.
        InputDriver.EndEdit(Host.Find("Root_RealName/Input_Name"), "张三");
        InputDriver.EndEdit(Host.Find("Root_RealName/Input_Identity"), "110101199001011234");
        Click("Root_RealName/Btn_Sure");
        Assert.Contains("AndroidJava com.torvilor.modu.ModuHelper.doIdAuth {\"name\":\"张三\",\"idNum\":\"110101199001011234\"}", Device.Calls);
        Assert.Equal("实名认证失败", Window<UIFloatingTips>(EUIName.FloatingTips).Label_Info.text);
        Assert.False(AntiAddictSystem.IsAuthentication());
        // After the failure the form closes, leaving the menu with the failure tip above it.
        Assert.Equal(new[] { "MainMenu", "FloatingTips" }, Host.Windows().Skip(Host.Windows().Count - 2));

        Click("Btn_Setting");
        Window<UISetting>(EUIName.Setting).Root_Certification.SetActive(true);
        Click("Root_Certification/Btn_LogOut");
        // Logout asks for confirmation first; only its Sure reaches the native clearData call.
        Click("Root_Logout/Btn_Sure");
        Assert.Contains("AndroidJava com.torvilor.modu.ModuHelper.clearData", Device.Calls);
    }

    [Fact]
    public void TheNativeRestrictionOpensTheTimeoutFormWhoseOnlyWayOutIsQuit()
    {
        MainMenu();
        Launch();
        // A notice from the native side takes effect after a delay, hence the 3.2-second waits
        // before each check.
        Device.AntiAddiction("JuvenilesAntiAddictNotify");
        Host.Wait(3.2f);
        Assert.Equal("您是未成年人，已纳入防沉迷系统，每日时长不超过1.5小时", Window<UIFloatingTips>(EUIName.FloatingTips).Label_Info.text);

        Device.AntiAddiction("PlayRestricted");
        Host.Wait(3.2f);
        Assert.Equal("Certification", Host.Windows().Last());
        Assert.Equal("防沉迷", TextAt("Certification/Label_Title"));
        // In the timeout form neither a close button nor the real-name fields exist, so Quit is
        // the only way out.
        Assert.Null(Host.Find("Certification/Btn_Close"));
        Assert.Null(Host.Find("Certification/Root_RealName"));
        Click("Root_Timeout/Btn_Quit");
        Assert.True(Engine.QuitRequested);
    }

    [Fact]
    public void TheAntiAddictionHelperSendsOnlyItsOwnNoticesAndNoIdAuthSuccess()
    {
        MainMenu();
        Launch();
        // The host command refuses this notice, so nothing from the helper can mark the player as
        // authenticated.
        Assert.Equal("the anti-addiction helper sends no IdAuthSuccess", Host.Run("antiaddict IdAuthSuccess"));
        Assert.False(AntiAddictSystem.IsAuthentication());
    }

    [Fact]
    public void TheNetWarningMessageBoxAndFloatingTextShowTheirTextAndGo()
    {
        SavedData("\"CutScenes_Opening\": 1, \"LevelIndex\": 2");
        // Going offline before launch makes the net warning the first window; going online removes
        // it within 0.1 seconds.
        Host.Run("offline");
        Launch();
        Assert.Equal("网络未连接，请稍后再试", TextAt("NetWarning/Label_Info"));
        Host.Run("online");
        Host.Wait(0.1f);
        Assert.DoesNotContain("NetWarning", Host.Windows());

        UIMessageBox.CreatFloat("已保存");
        Assert.Equal("已保存", TextAt("MessageBox/Text_Info"));
        Assert.Null(Host.Find("MessageBox/Btn_Sure"));
        // A second message while the first fades out shows in full for its own second.
        Host.Wait(1.2f);
        UIMessageBox.CreatFloat("已保存");
        // The second call at 1.2 seconds restarts the box at full opacity instead of letting the
        // first fade finish.
        Assert.Equal(1f, Host.Find("MessageBox").GetComponent<CanvasGroup>().alpha);
        // 1.2 plus 1.6 seconds is past the second message's own time, so the box has closed by
        // then.
        Host.Wait(1.6f);
        Assert.DoesNotContain("MessageBox", Host.Windows());

        UIManager.Instance.OpenWindow<UIMessageBox>(EUIName.MessageBox, win => win.Open("你好"));
        Assert.Equal("确定", TextAt("MessageBox/Btn_Sure/Text_Btn"));
        // The short wait comes before the click because the Sure button is clicked only after the
        // box has opened.
        Host.Wait(0.1f);
        Click("MessageBox/Btn_Sure");
        Assert.Equal("Common:button", Common.LastSoundEffect);
        Assert.DoesNotContain("MessageBox", Host.Windows());
    }

    [Fact]
    public void LosingFocusSchedulesTheThreeNotificationsAndFocusClearsThem()
    {
        MainMenu();
        Launch();
        // Cleared so the notification list starts with what backgrounding produces.
        Device.Calls.Clear();
        Host.Run("background");
        // Backgrounding first clears any pending notifications, then adds the next, third and
        // fourth day texts joined by '|', in that order.
        Assert.Equal(new[]
        {
            "ClearAllLocalNotifications",
            "AddCommonLocalNotifications " + MessageTemplate.Tem("notify:nextday").Text + "|" +
                MessageTemplate.Tem("notify:thirdday").Text + "|" + MessageTemplate.Tem("notify:fourthday").Text,
        }, Notifications());
        Device.Calls.Clear();
        Host.Run("foreground");
        // Returning only clears; nothing is scheduled while the app is in front.
        Assert.Equal(new[] { "ClearAllLocalNotifications" }, Notifications());
        Assert.Contains("Facebook activateApp", TrackedEvents.All);
    }

    [Fact]
    public void CrossPromotionShowsOnTheMenuWhenReadyAndHidesInTheConsentWindowAndAfterNoAds()
    {
        Environment.SetEnvironmentVariable("GAME_GDPR", "NO_USER_CONSENT");
        MainMenu();
        Launch();
        Click("GDPR/Page0/Btn_Next");
        Click("GDPR/Page1/Btn_Next");
        Click("GDPR/Page2/Toggle_Ads");
        Click("GDPR/Page2/Btn_Accept");
        Click("GDPR/Page3/Btn_Next");
        Host.Wait(2);
        // Consent was given with ads off, yet the cross promotion still shows on the menu after
        // two seconds.
        Assert.True(Device.CrossPromoVisible);
        Host.Wait(5);
        Click("Btn_GDPRWarning");
        Assert.False(Device.CrossPromoVisible);
        Click("GDPR/Page2/Btn_Accept");
        Click("GDPR/Page3/Btn_Next");
        Host.Wait(1.1f);
        // Closing the consent window brings the promotion back within 1.1 seconds.
        Assert.True(Device.CrossPromoVisible);

        Engine.Reset();
        Device.Reset();
        SavedData("\"CutScenes_Opening\": 1, \"NoAds\": 1");
        Launch();
        Host.Wait(2);
        Assert.DoesNotContain(Device.Calls, c => c.StartsWith("CrossPromo Show"));
    }

    [Fact]
    public void TheAuditBuildsMenuHasNoShopAndNoNoAdsButton()
    {
        // The audit flag removes the shop and no-ads buttons while leaving Settings in place.
        Environment.SetEnvironmentVariable("GAME_AUDIT", "1");
        MainMenu();
        Launch();
        Assert.NotNull(Host.Find("MainMenu/Btn_Setting"));
        Assert.Null(Host.Find("MainMenu/Btn_Shop"));
        Assert.Null(Host.Find("MainMenu/Btn_NoAds"));
    }

    [Fact]
    public void OutsideTheLevelsTheScenesManagerHidesTheBannerUnderTheConsentAndPassesTheBackKey()
    {
        Environment.SetEnvironmentVariable("GAME_GDPR", "NO_USER_CONSENT");
        MainMenu();
        Launch();
        Assert.Equal("GDPR", Host.Windows().Last());
        // The banner stays hidden while the consent window covers the menu and shows within three
        // seconds of Accept.
        Assert.False(Device.BannerVisible);
        Click("GDPR/Page0/Btn_Accept");
        Host.Wait(3);
        Assert.True(Device.BannerVisible);
        Host.Run("back");
        // Outside a level the back key is handed to the native side as this action call.
        Assert.Contains("CallAction_Void 16,", Device.Calls);
    }

    [Fact]
    public void InALevelTheBackKeyAsksTheNativeBackActionAndTheFirstPinIsGuided()
    {
        SavedData("\"CutScenes_Opening\": 1, \"LevelIndex\": 1");
        Launch();
        Click("Btn_StartGame");
        Host.Wait(3);
        Host.Run("back");
        Assert.Contains("CallAction_Void 16,", Device.Calls);
        // The guide step 0 is tracked when the level starts; pulling the first pin tracks step 1.
        Assert.Contains("RenveVan newGuide 0", TrackedEvents.All);
        Click("Plug1");
        Assert.Contains("RenveVan newGuide 1", TrackedEvents.All);
    }

    [Fact]
    public void RemoteValuesComeFromTheSavedThenTheShippedConfigElseNothing()
    {
        // Saved values use the rmtcfg_ prefix and win over the shipped config; 2 for
        // min_level_interstitial comes from the shipped config.
        PlayerPrefs.SetString("rmtcfg_interstitial_timer", "45");
        Assert.Equal(45, RemoteConfig.GetRemoteConfigIntValue("interstitial_timer"));
        Assert.Equal(2, RemoteConfig.GetRemoteConfigIntValue("min_level_interstitial"));
        Assert.Null(RemoteConfig.GetRemoteConfigValue("nothing"));
        // A missing key gives null as a string and 0 as an int or float.
        Assert.Equal(0, RemoteConfig.GetRemoteConfigIntValue("nothing"));
        Assert.Equal(0f, RemoteConfig.GetRemoteConfigFloatValue("nothing"));

        // A decimal reads the same on a device whose culture writes a decimal comma.
        System.Globalization.CultureInfo culture = System.Globalization.CultureInfo.CurrentCulture;
        // A clone of the invariant culture with the separators swapped makes 1.5 read as 15 to any
        // culture-aware parse, so the assertion requires the value to be read independently of the
        // current culture.
        System.Globalization.CultureInfo comma = (System.Globalization.CultureInfo)System.Globalization.CultureInfo.InvariantCulture.Clone();
        comma.NumberFormat.NumberDecimalSeparator = ",";
        comma.NumberFormat.NumberGroupSeparator = ".";
        System.Globalization.CultureInfo.CurrentCulture = comma;
        try
        {
            PlayerPrefs.SetString("rmtcfg_rate", "1.5");
            Assert.Equal(1.5f, RemoteConfig.GetRemoteConfigFloatValue("rate"));
        }
        finally
        {
            // Restoring the culture in finally keeps the comma culture from leaking into other
            // tests.
            System.Globalization.CultureInfo.CurrentCulture = culture;
        }
    }

    [Fact]
    public void TheABModeFollowsTheTestFlagAndTheInstalledVersion()
    {
        GameData.InitABType();
        // Without the AB test flag the mode stays Mode_Default.
        Assert.Equal(GameData.GameModeType.Mode_Default, GameData.ABGameType);
        GameData.SetUserABTest(true);
        // Installed before versions were recorded: an old user.
        PlayerPrefs.SetInt("_MT_INSTALL", 1);
        GameData.InitABType();
        Assert.Equal("1211", GameData.Version_ABTest);
        // Installed with this version: a new user.
        GameData.SetABInitVersion();
        // Recording the current version as the install version makes the player new, giving 1210.
        GameData.InitABType();
        Assert.Equal("1210", GameData.Version_ABTest);
        // Installed with an older version: an old user.
        PlayerPrefs.SetString("ABInitVersion", "1.1.0");
        GameData.InitABType();
        // An older recorded version, such as 1.1.0 here, counts as an old user.
        Assert.Equal(GameData.GameModeType.Mode_OldUser, GameData.ABGameType);
        // Passing a mode forces it regardless of the install data, and 1210 goes with
        // Mode_Default.
        GameData.InitABType(GameData.GameModeType.Mode_Default);
        Assert.Equal("1210", GameData.Version_ABTest);
    }

    [Fact]
    public void RetentionIsTrackedOnceOnTheSeventhAndFourteenthDaysOnly()
    {
        // Days 5, 7, 7, 14 and 14 give exactly two events: day 5 is not tracked and the repeated
        // days 7 and 14 add nothing.
        foreach (int days in new[] { 5, 7, 7, 14, 14 })
        {
            DateTime first = DateTime.Now.AddDays(-days);
            // The first login date is written as year-month-day with no zero padding.
            PlayerPrefs.SetString("FirstLoginDate", first.Year + "-" + first.Month + "-" + first.Day);
            GameData.Track_AF_Login();
        }
        Assert.Equal(new[] { "EventTracking d7_retained", "EventTracking d14_retained" }, TrackedEvents.All);
    }

    [Fact]
    public void TheGMWindowCyclesTheABModeTogglesHintsAddsCoinsAndTheMenuClearsData()
    {
        MainMenu();
        Launch();
        // The debug button is hidden in this build: the test shows it to reach its handler.
        UIMainMenu.Instance.Btn_Debug.gameObject.SetActive(true);
        Click("MainMenu/Btn_Debug");
        Assert.Equal("Test", Host.Windows().Last());
        // The debug window replaces the menu rather than opening above it.
        Assert.DoesNotContain("MainMenu", Host.Windows());
        Assert.Equal("1210-Mode_Default", TextAt("Label_GM_ABTest"));
        Click("Test/Btn_ABTest");
        // The AB button cycles the mode, Default to OldUser and back, and the label pairs the mode
        // with its version.
        Assert.Equal("1211-Mode_OldUser", TextAt("Label_GM_ABTest"));
        Click("Test/Btn_ABTest");
        Assert.Equal(GameData.GameModeType.Mode_Default, GameData.ABGameType);

        Click("Test/Btn_HintNoVideo");
        Assert.True(GameSetting.GM_HintNoVideo);
        Assert.Equal("HintNoVideo: True", TextAt("Label_GM_HintNoVideo"));
        Click("Test/Btn_HintNoVideo");
        Assert.False(GameSetting.GM_HintNoVideo);

        Click("Test/Btn_Money");
        // The save has no coins, so 10000 is what one Money click leaves.
        Assert.Equal(10000, GameData.GetCoin());
        Click("Test/Btn_Close");
        Assert.Equal("MainMenu", Host.Windows().Last());

        Window<UIMainMenu>(EUIName.MainMenu).transform.Find("Btn_GM_ClearData").gameObject.SetActive(true);
        Click("MainMenu/Btn_GM_ClearData");
        Assert.Equal(0, GameData.GetCoin());
        // Whitespace is stripped before comparing, so only the content matters: the prefs file
        // holds no ints and no strings after clearing.
        Assert.Equal("{\"ints\":{},\"strings\":{}}", System.IO.File.ReadAllText(System.IO.Path.Combine(DataDir, "prefs.json")).Replace(" ", "").Replace("\n", ""));

        UIMainMenu.Instance.Btn_Debug.gameObject.SetActive(true);
        Click("MainMenu/Btn_Debug");
        // Typing a level number into the debug input loads that level directly.
        Host.Run("type Input_GM_Level 3");
        Host.Wait(3);
        Assert.Equal("Level3", Scene);
    }

    [Fact]
    public void TheFPSCounterCountsFramesWhenItsRootIsOn()
    {
        MainMenu();
        Launch();
        Assert.Null(Host.Find("Root_FPS"));
        UIManager.Instance.Root_FPS.SetActive(true);
        Host.Wait(1.1f);
        // Over 1.1 seconds the counter must show about 30 frames per second; the pattern allows 29
        // to 32.
        Assert.Matches("^(29|30|31|32) FPS$", TextAt("Root_FPS"));
    }
}
