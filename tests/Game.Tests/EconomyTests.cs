/*
 * Drives the whole game through the host from saved data to check how coins, skins, store
 * purchases, ads and rewards behave. Each test writes saved values with SavedData, launches,
 * clicks through windows by path and waits on the engine's clock. It then reads back game state,
 * the window stack, device calls and tracked events. The store pays only after
 * NativeStore.PayNext; otherwise the purchase goes unpaid. The host's offline, online, background,
 * foreground and adclick commands change device conditions between steps, so the order of clicks,
 * commands and waits in each test matters.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

public class EconomyTests : GameTest
{
    /// <summary>
    /// Saved-data fragment that skips the opening cutscene; its trailing comma lets a test append
    /// more entries, and tests that append nothing trim it so the saved object stays valid JSON.
    /// </summary>
    private const string Menu = "\"CutScenes_Opening\": 1, ";

    public EconomyTests()
    {
        // A fresh process: no interstitial shown yet (the engine's clock starts again at 0 in each test).
        AdsManager.Time_Last_InsertAds = 0;
    }

    /// <summary>
    /// Reads the coin counter text of the PlayerInfo clone under the given root, so one helper
    /// checks both the menu bar and the VideoCoin window.
    /// </summary>
    private static string CoinLabel(string bar)
    {
        return Host.Find(bar + "/PlayerInfo(Clone)/Coin/Label_Num").GetComponent<Text>().text;
    }

    private static void ClickSkin(string key)
    {
        // Single fails the test when no item, or more than one, has the key; the click must be
        // accepted, and a frame passes so the window's response is applied before the caller
        // asserts.
        PartSkinItem item = Object.FindObjectsOfType<PartSkinItem>().Single(i => i.m_Config.Key == key);
        Assert.True(InputDriver.Click(item.gameObject));
        Host.Wait(Host.Frame);
    }

    /// <summary>Starts the saved level from the menu and wins it (the pins, then the hero reaches the girl).</summary>
    private void WinLevel(int savedLevel, string strings = "")
    {
        // The saved index is one below the scene number: index 1 starts Level2, as index 3 starts
        // Level4 further down.
        SavedData(Menu + "\"LevelIndex\": " + savedLevel, strings);
        Launch();
        Click("Btn_StartGame");
        Host.Wait(3);
        WinTheLevel();
    }

    /// <summary>
    /// Escaped twice: a JSON string whose text is itself a JSON object listing three met tourists.
    /// </summary>
    private const string Met = "\"PlayerMuseumData\": \"{\\\"Toursit\\\": [\\\"tourist1\\\", \\\"tourist7\\\", \\\"tourist14\\\"]}\"";

    /// <summary>
    /// Skin progress at 50, wearing skin1 and owning nothing; one won level fills it, so the tests
    /// using it get the SkinUnlock offer.
    /// </summary>
    private const string HalfwayToASkin = "\"PlayerSkinData\": \"{\\\"ProgressValue\\\":50,\\\"UseSkin\\\":\\\"skin1\\\",\\\"Own\\\":[]}\"";

    [Fact]
    public void TheCoinPlusOpensTheVideoCoinWindowWhoseVideoGivesTwoHundredFlyingCoins()
    {
        SavedData(Menu + "\"Coin\": 100");
        Launch();
        Assert.Equal("100", CoinLabel("Root_PlayerInfo"));

        Click("Root_PlayerInfo/PlayerInfo(Clone)/Coin/Btn_CoinAdd");
        Assert.Equal("VideoCoin", Host.Windows().Last());
        Click("VideoCoin/Btn_Claim");

        // The 200 coins reach the data at once (100 + 200 = 300) while the labels count up with
        // the flying coins.
        Assert.Equal(300, GameData.GetCoin());
        Assert.NotEmpty(Object.FindObjectsOfType<CoinAnimation>());
        Host.Wait(0.5f);
        // Half a second in, the counter must lie between the old and new totals, so it counts up
        // rather than jumping.
        Assert.InRange(int.Parse(CoinLabel("Root_PlayerInfo")), 101, 299);
        Host.Wait(1.5f);
        Assert.Equal("300", CoinLabel("VideoCoin"));
        Assert.Equal("300", CoinLabel("Root_PlayerInfo"));
        Assert.Contains("Common:goldfly", Common.PlayedSounds);
        Assert.Contains("RenveVan ads rewardedVideo,2,5,None", TrackedEvents.All);
    }

    [Fact]
    public void ARewardedVideoPaysNothingOfflineAndShowsTheNoNetworkTip()
    {
        SavedData(Menu + "\"Coin\": 100");
        Launch();
        Click("Btn_CoinAdd");
        // Going offline after the window opens but before the claim makes the video fail, so the
        // coins stay at 100.
        Host.Run("offline");
        Click("VideoCoin/Btn_Claim");

        Assert.Equal(100, GameData.GetCoin());
        Assert.Equal(LocalizationSetting.Instance.GetString("1030"), Host.Find("FloatingTips/Label_Info").GetComponent<Text>().text);
        Assert.Contains("RenveVan ads rewardedVideo,3,5,NetworkNotReachable", TrackedEvents.All);
    }

    [Fact]
    public void TheSkinWindowWearsOwnedSkinsSellsCoinSkinsWhenCoinsSufficeAndVideoSkinsForAVideo()
    {
        SavedData(Menu + "\"Coin\": 400");
        Launch();
        Click("Btn_Skin");
        // Sorting by IndexUI keeps the check independent of the order FindObjectsOfType returns.
        Assert.Equal(new[] { "skin1", "skin2", "skin3", "skin13", "skin17" },
            Object.FindObjectsOfType<PartSkinItem>().OrderBy(i => i.m_Config.IndexUI).Select(i => i.m_Config.Key));

        ClickSkin("skin2");
        // skin2 costs the difference, 400 - 100 = 300 coins, and buying it also wears it.
        Assert.Equal(100, GameData.GetCoin());
        Assert.Equal("skin2", SkinManager.Instance.UseSkin);
        Assert.Contains("RenveVan getSkin skin2,1", TrackedEvents.All);

        ClickSkin("skin13");
        // With only 100 coins left, skin13 is not sold; the coins stay and a tip shows instead.
        Assert.False(SkinManager.Instance.CheckSkinOwn("skin13"));
        Assert.Equal(100, GameData.GetCoin());
        Assert.Equal(LocalizationSetting.Instance.GetString("1034"), Host.Find("FloatingTips/Label_Info").GetComponent<Text>().text);

        ClickSkin("skin3");
        // skin3 becomes owned and worn without spending coins.
        Assert.True(SkinManager.Instance.CheckSkinOwn("skin3"));
        Assert.Equal("skin3", SkinManager.Instance.UseSkin);
        Assert.Contains("RenveVan getSkin skin3,3", TrackedEvents.All);

        // skin1 is owned from the start, so the click only switches the worn skin; exactly one
        // item stays selected and the choice is written to PlayerPrefs.
        ClickSkin("skin1");
        Assert.Equal("skin1", SkinManager.Instance.UseSkin);
        Assert.Single(Object.FindObjectsOfType<PartSkinItem>(), i => i.IsSelect);
        Assert.Contains("\"UseSkin\":\"skin1\"", PlayerPrefs.GetString("PlayerSkinData", ""));
    }

    [Fact]
    public void AnUnpaidPurchaseGrantsNothingAndTracksTheFailure()
    {
        // With nothing appended, the trailing comma and space are trimmed; no coins are saved, so
        // the balance starts at 0.
        SavedData(Menu.TrimEnd(',', ' '));
        Launch();
        Click("Btn_Shop");
        // No PayNext is set, so neither the NoAds purchase nor the two bundle attempts are paid;
        // the second bundle attempt runs offline to reach the billing-unavailable failure.
        Click("Shop/Root_NoAds/Btn_NoAds");
        Click("Shop/Root_Bundle/Btn_Package");
        Host.Run("offline");
        Click("Shop/Root_Bundle/Btn_Package");

        Assert.Contains("Store Purchase st20200616phonoads", Device.Calls);
        Assert.Contains("RenveVan iap 3,2,1,1", TrackedEvents.All);
        Assert.Contains("RenveVan iap 3,2,4,1", TrackedEvents.All);
        Assert.Contains("RenveVan iap 3,2,4,BillingServiceUnavailable", TrackedEvents.All);
        Assert.False(GameData.GetNoAds() || GameData.GetBuyBundle());
        Assert.Equal(0, GameData.GetCoin());
        Assert.False(SkinManager.Instance.CheckSkinOwn("skin2"));
        // An unpaid purchase must reach neither purchase verification nor the store's transaction
        // finish.
        Assert.DoesNotContain(Device.Calls, c => c.StartsWith("AdjustPurchase") || c.StartsWith("Store FinishTransaction"));
    }

    [Fact]
    public void APaidNoAdsRemovesTheBannerAndCrossPromotionAndHidesItsButtons()
    {
        SavedData(Menu.TrimEnd(',', ' '));
        Launch();
        // The one-second wait lets the banner and cross promotion come up before they are checked.
        Host.Wait(1);
        Assert.True(Device.BannerVisible && Device.CrossPromoVisible);

        // Arms the store so the purchase that follows is paid.
        NativeStore.PayNext();
        Click("MainMenu/Btn_NoAds");
        Host.Wait(Host.Frame);

        Assert.True(GameData.GetNoAds());
        Assert.Null(Host.Find("MainMenu/Btn_NoAds"));
        Assert.False(Device.BannerVisible || Device.CrossPromoVisible);
        Assert.Contains("AdjustPurchase verify st20200616phonoads transaction1", Device.Calls);
        Assert.Contains("Store FinishTransaction st20200616phonoads", Device.Calls);
        Assert.Contains("RenveVan iap 2,1,1", TrackedEvents.All);
        Assert.Contains("RenveVan pay 1,NoAds,299.USD", TrackedEvents.All);
        Assert.Contains("Adjust event YOUR_PURCHASE_EVENT_TOKEN revenue 2.99 USD transaction transaction1", TrackedEvents.All);
        // This per-product record is the kind a later launch reads back to grant the purchase
        // again.
        Assert.Equal(1, PlayerPrefs.GetInt("iap_st20200616phonoads"));
        Assert.Equal(LocalizationSetting.Instance.GetString("1058"), Host.Find("FloatingTips/Label_Info").GetComponent<Text>().text);

        // No banner in the level and no interstitial when it is won.
        Device.Clear();
        Click("Btn_StartGame");
        Host.Wait(3);
        WinTheLevel();
        Assert.Contains("GameOver", Host.Windows());
        Assert.False(Device.BannerVisible);
        // Device.Clear above limits this check to calls made from the level start on.
        Assert.DoesNotContain(Device.Calls, c => c == "ShowInterstitial" || c.StartsWith("ShowBanner"));
    }

    [Fact]
    public void APaidBundleGivesCoinsSkinsAndTouristsAndRecordsThePurchase()
    {
        SavedData(Menu.TrimEnd(',', ' '));
        Launch();
        Click("Btn_Shop");
        NativeStore.PayNext();
        Click("Shop/Root_Bundle/Btn_Package");
        Host.Wait(Host.Frame);

        // The bundle takes a save with no coins to 15000 and also removes ads.
        Assert.Equal(15000, GameData.GetCoin());
        Assert.True(GameData.GetBuyBundle() && GameData.GetNoAds());
        Assert.All(new[] { "skin2", "skin13", "skin17" }, s => Assert.True(SkinManager.Instance.CheckSkinOwn(s)));
        Assert.All(new[] { "tourist1", "tourist7", "tourist14" }, t => Assert.True(MuseumDataManager.Instance.CheckTourist(t)));
        Assert.Contains("MainMenu", Host.Windows());
        Assert.Null(Host.Find("MainMenu/Btn_Shop"));
        Assert.Equal(1, PlayerPrefs.GetInt("iap_st20201013phoallinonebundle699"));
    }

    [Fact]
    public void ARecordedPurchaseIsReGrantedOnTheNextSceneLoad()
    {
        // Only the purchase record is saved, not its rewards: the launch itself must grant them.
        SavedData(Menu + "\"iap_st20200924phobundle299\": 1");
        Launch();

        Assert.True(GameData.GetBuyBundle() && GameData.GetNoAds());
        Assert.True(SkinManager.Instance.CheckSkinOwn("skin13"));
        Assert.True(MuseumDataManager.Instance.CheckTourist("tourist7"));
        Assert.Null(Host.Find("MainMenu/Btn_NoAds"));

        // The SDK keeps the removed ads: a later start shows no banner.
        Engine.Reset();
        // The resets clear the running game and the recorded device calls, while the data folder
        // stays until the test ends.
        Device.Reset();
        Launch();
        Assert.DoesNotContain("StartBanner", Device.Calls);
        Assert.False(Device.BannerVisible);
    }

    [Fact]
    public void ARestoreReGrantsWhatTheStoreWasPaidFor()
    {
        SavedData(Menu.TrimEnd(',', ' '));
        Launch();
        NativeStore.PayNext();
        Click("MainMenu/Btn_NoAds");
        // Wiping PlayerPrefs removes the local record, so only the store's restore can bring NoAds
        // back.
        PlayerPrefs.DeleteAll();
        Assert.False(GameData.GetNoAds());

        // Restore is hidden in this build: the test shows its button to reach the handler.
        Click("Btn_Setting");
        Window<UISetting>(EUIName.Setting).Btn_Restore.gameObject.SetActive(true);
        Click("Setting/Btn_Restore");
        // The wait gives the restore's result time to arrive before the check.
        Host.Wait(0.2f);
        Assert.True(GameData.GetNoAds());
        Assert.Equal(LocalizationSetting.Instance.GetString("1053"), Host.Find("FloatingTips/Label_Info").GetComponent<Text>().text);
    }

    [Fact]
    public void QuittingWhenTheInputEndsWritesWhatWasSetSinceTheLastSave()
    {
        SavedData(Menu.TrimEnd(',', ' '));
        NativeStore.PayNext();
        // Program.Main reads host commands from standard input: it waits five seconds for the
        // launch, makes the paid NoAds click, and quits when the input runs out.
        System.Console.SetIn(new System.IO.StringReader("wait 5\nclick MainMenu/Btn_NoAds\n"));
        System.IO.TextWriter console = System.Console.Out;
        // Console output is discarded while Main runs and restored afterwards.
        System.Console.SetOut(System.IO.TextWriter.Null);
        Program.Main();
        System.Console.SetOut(console);
        // The prefs file on disk must hold the purchase record written on quit.
        Assert.Contains("iap_st20200616phonoads", System.IO.File.ReadAllText(System.IO.Path.Combine(DataDir, "prefs.json")));
    }

    [Fact]
    public void FullSkinProgressOffersTheSkinWhoseVideoGivesAndWearsItOnTheNextLevelsHero()
    {
        WinLevel(1, HalfwayToASkin);
        // From the halfway save this win fills the skin progress, so the unlock offer is the top
        // window.
        Assert.Equal("SkinUnlock", Host.Windows().Last());

        Click("SkinUnlock/Btn_Video");
        Assert.Equal("NewAward", Host.Windows().Last());
        Assert.True(SkinManager.Instance.CheckSkinOwn("skin2"));
        Assert.Equal("skin2", SkinManager.Instance.UseSkin);
        Assert.Contains("RenveVan getSkin skin2,2", TrackedEvents.All);
        // With no click, the award window gives way to GameOver within two seconds.
        Host.Wait(2);
        Assert.Equal("GameOver", Host.Windows().Last());

        // Continue loads the next level, where the hero is checked for the worn skin.
        Click("Btn_Continue");
        Host.Wait(3);
        Spine.Skeleton hero = Host.Find("Player/Spine").GetComponent<Spine.Unity.SkeletonAnimator>().Skeleton;
        // Assert.Same checks that the hero's skeleton wears the very skin object its data defines
        // as skin2.
        Assert.Same(hero.Data.FindSkin("skin2"), hero.Skin);
    }

    [Fact]
    public void NoThanksToTheSkinShowsAnInterstitial()
    {
        WinLevel(1, HalfwayToASkin);
        // The win already asks for an interstitial before the offer is answered.
        Assert.Contains("RenveVan ads interstitial,1,1,None", TrackedEvents.All);
        Click("SkinUnlock/Btn_NoThanks");
        Assert.False(SkinManager.Instance.CheckSkinOwn("skin2"));
        Assert.Contains("RenveVan ads interstitial,2,9,None", TrackedEvents.All);
        // Two interstitials are shown in all across the win and the refusal.
        Assert.Equal(2, Device.Calls.Count(c => c == "ShowInterstitial"));
    }

    [Fact]
    public void TheSaleBundleFollowsTheFirstClearOfItsLevelAndAsksTheStore()
    {
        SavedData(Menu.TrimEnd(',', ' '));
        Launch();
        // No level is saved, so winning the map point with index 0 is that level's first clear.
        Click("Btn_Level");
        InputDriver.Click(Object.FindObjectsOfType<PartLevelPoint>().Single(p => p.m_Config.Index == 0).gameObject);
        Host.Wait(3);
        WinTheLevel();
        Assert.Equal("SaleBundle", Host.Windows().Last());
        Assert.Contains("RenveVan iap 0,3", TrackedEvents.All);

        // Without PayNext the store does not pay, so the bundle is not granted.
        Click("SaleBundle/Btn_Buy");
        Assert.Contains("RenveVan iap 3,3,5,1", TrackedEvents.All);
        Assert.False(GameData.GetBuyBundle());
        Click("SaleBundle/Btn_Close");
        Assert.Contains("RenveVan ads interstitial,2,14,None", TrackedEvents.All);
        Assert.Equal("GameOver", Host.Windows().Last());
    }

    [Fact]
    public void AnInterstitialNeedsTheNetworkAndIsTracked()
    {
        SavedData(Menu + "\"LevelIndex\": 1");
        Launch();
        Click("Btn_StartGame");
        Host.Wait(3);
        // WinTheLevel's steps are done by hand so the device can go offline before the hero
        // reaches the girl.
        Click("Plug1");
        Host.Wait(5);
        Host.Run("offline");
        Host.Run("contact Player Girl");
        Host.Wait(6);
        Assert.Contains("RenveVan ads interstitial,3,1,NetworkNotReachable", TrackedEvents.All);
        Assert.DoesNotContain("ShowInterstitial", Device.Calls);

        // Back online, the replay from the win screen shows the interstitial.
        Host.Run("online");
        Click("Btn_WinReplay");
        Assert.Contains("ShowInterstitial", Device.Calls);
        Assert.Contains("RenveVan ads interstitial,1,7,None", TrackedEvents.All);
        Assert.Contains("RenveVan ads interstitial,2,7,None", TrackedEvents.All);
    }

    [Fact]
    public void ATapOnTheAdShownIsTrackedAndTheFifthOnAVideoReported()
    {
        // Four taps on video ads are already saved, so the next tap is the fifth: 4 + 1 = 5.
        SavedData(Menu + "\"ClickVideoTimes\": 4");
        Launch();
        Click("Btn_CoinAdd");
        Click("VideoCoin/Btn_Claim");
        Host.Run("adclick");
        Assert.Contains("RenveVan ads rewardedVideo,4,5,None", TrackedEvents.All);
        Assert.Contains("EventTracking click_reward_5", TrackedEvents.All);
        // The second tap is tracked against the banner instead.
        Host.Run("adclick");
        Assert.Contains("RenveVan ads banner,4,1,None", TrackedEvents.All);
    }

    [Fact]
    public void TheBannerShowsInLevelsAndOnTheMenuButNotInTheBonusLevel()
    {
        SavedData(Menu + "\"LevelIndex\": 3", Met);
        Launch();
        Click("Btn_Level");
        // The bonus point opens an offer whose video button starts the bonus level.
        Click("LevelBonus(Clone)");
        Host.Wait(2);
        Click("Btn_Video");
        Host.Wait(4.5f);
        Assert.Equal("BonusLevel1", Scene);
        Assert.False(Device.BannerVisible);

        Click("GamePlay/Btn_Pause");
        Click("GamePause/Btn_Main");
        Host.Wait(3);
        Assert.True(Device.BannerVisible);
        // Calls are cleared so the ShowBanner check below only sees what the level start does.
        Device.Clear();
        Click("Btn_StartGame");
        Host.Wait(3);
        Assert.Equal("Level4", Scene);
        Assert.True(Device.BannerVisible);
        Assert.Contains("ShowBanner Bottom", Device.Calls);
    }

    [Fact]
    public void TheSlotMachineAfterItsLevelsFirstClearSpinsToAnExhibitForTheMuseum()
    {
        // Saved index 5 is the sixth level; its first clear offers the slot machine.
        WinLevel(5, Met);
        Assert.Equal("SlotMachine", Host.Windows().Last());

        Click("SlotMachine/Btn_Video");
        Assert.NotNull(Host.Find("SlotMachine/Root_Machine"));
        // Frames are stepped until the award appears, capped at 300 so a machine that never stops
        // fails at the assert below instead of hanging.
        for (int frame = 0; frame < 300 && !Host.Windows().Contains("NewAward"); frame++)
        {
            Host.Wait(Host.Frame);
        }
        Assert.Equal("NewAward", Host.Windows().Last());
        // The event splits on spaces and commas into RenveVan, getExhibit and the key, so index 2
        // is the exhibit won.
        string exhibit = TrackedEvents.All.Single(e => e.StartsWith("RenveVan getExhibit")).Split(' ', ',')[2];
        Assert.True(MuseumDataManager.Instance.CheckOwn(exhibit));
        Assert.Contains(MuseumSetting.Instance.SlotMachineConfigs, c => c.Key == exhibit);

        // Three seconds after the award, the game is in the museum scene.
        Host.Wait(3);
        Assert.Equal("MuseumScene", Scene);
    }

    [Fact]
    public void TheRatePromptPaysThreeHundredOnceWhenTheStorePageWasAwayFiveSeconds()
    {
        SavedData(Menu + "\"Coin\": 0");
        Launch();
        Click("FiveStarRate/Btn_Open");
        // Opening the prompt sends the player to the store page through an OpenURL call.
        Assert.Contains(Device.Calls, c => c.StartsWith("OpenURL market://"));

        Host.Run("background");
        Host.Run("foreground");
        // Coming straight back is under five seconds away, so nothing is paid.
        Assert.Equal(0, GameData.GetCoin());

        // The prompt measures the time away on the device's clock: the player left six seconds ago.
        Host.Run("background");
        // The saved leave time is moved six seconds back, past the five-second minimum, so this
        // return pays 300.
        PlayerPrefs.SetString("FiveStartRewardTime", System.DateTime.Now.AddSeconds(-6).ToString());
        Host.Run("foreground");
        Assert.Equal(300, GameData.GetCoin());

        // A relaunch on the same data no longer shows the prompt and keeps the 300 coins, so the
        // reward is paid once.
        Engine.Reset();
        Launch();
        Assert.Null(Host.Find("FiveStarRate"));
        Assert.Equal(300, GameData.GetCoin());
    }
}
