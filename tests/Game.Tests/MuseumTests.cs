using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

public class MuseumTests : GameTest
{
    public MuseumTests()
    {
        // A new process: the museum's static state (the video slot, the start mode and what it shows) is fresh.
        typeof(UIMuseum).GetField("VideoItemIndex", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
        typeof(MuseumSceneManager).GetField("m_StartType", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, MuseumSceneManager.EStartMode.Normal);
        foreach (string name in new[] { "NextLevelConfig", "ShowAwardKey", "ShowTouristConfig" })
        {
            typeof(MuseumSceneManager).GetProperty(name).SetValue(null, null);
        }
    }

    private static bool Shown(string key)
    {
        return MuseumSceneManager.Instance.Units.Single(u => u.m_Config.Key == key).gameObject.activeSelf;
    }

    private static void ClickExhibit(string key)
    {
        Assert.True(InputDriver.Click(Object.FindObjectsOfType<PartMuseumItem>().Single(i => i.m_Unit != null && i.m_Unit.m_Config.Key == key).gameObject));
        Host.Wait(Host.Frame);
    }

    private static float CameraX
    {
        get { return Camera.main.transform.position.x; }
    }

    private static string Tip
    {
        get { return Host.Find("FloatingTips/Label_Info").GetComponent<Text>().text; }
    }

    [Fact]
    public void TheMuseumFromTheMenuToursListsSellsPansAndReturns()
    {
        SavedData("\"CutScenes_Opening\": 1, \"LevelIndex\": 2, \"Coin\": 300");
        Launch();
        Click("Btn_Museum");
        Host.Wait(1.2f);
        Assert.Equal("MuseumScene", Scene);
        Assert.Equal("Museum", Host.Windows().Last());

        // The first visit shows the far end of the hall, then pans back to the entrance.
        Assert.Equal(20f, CameraX);
        Host.Run("drag MuseumController -300 0");
        Assert.Equal(20f, CameraX);
        Host.Wait(3.5f);
        Assert.True(CameraX < 1f);
        Host.Run("drag MuseumController -300 0");
        Assert.InRange(CameraX, 9f, 12f);
        Host.Run("drag MuseumController -3000 0");
        Assert.Equal(20f, CameraX);
        Host.Run("drag MuseumController 9000 0");
        Assert.Equal(0f, CameraX);

        // The black-market exhibit's button in the hall buys it with coins.
        Click("PartMuseumButtonUnlock(Clone)");
        Assert.Equal(100, GameData.GetCoin());
        Assert.Contains("RenveVan getExhibit black1,3", TrackedEvents.All);
        Assert.False(Shown("black1"));
        Host.Wait(1f);
        Assert.True(Shown("black1"));

        // While the panel closes and reopens around it, the exhibits take no clicks.
        Click("PartMuseumItem(Clone)/Im_Lock");
        Assert.Null(Host.Find("FloatingTips"));
        Host.Wait(2f);

        // normal1 and normal2 are unlocked by the levels passed, normal3 waits for level 4; short of
        // coins, an exhibit only tells so.
        Click("PartMuseumItem(Clone)/Im_Lock");
        Assert.Equal("第4关解锁", Tip);
        Host.Wait(1.5f);
        ClickExhibit("normal2");
        Assert.Equal("金币不足", Tip);
        Assert.Equal(100, GameData.GetCoin());
        // The first purchase draws the slot that will come by video: with this seed, the first (normal2).
        Random.InitState(1);
        ClickExhibit("normal1");
        Assert.Equal(0, GameData.GetCoin());
        Assert.Contains("RenveVan getUpgradeitem normal1,1", TrackedEvents.All);
        Assert.False(Shown("normal1"));
        Host.Wait(1f);
        Assert.True(Shown("normal1"));
        Assert.Equal("Common:get", Common.LastSoundEffect);

        // normal2 comes by video, and replaces normal1 in their group.
        Host.Wait(2f);
        ClickExhibit("normal2");
        Assert.Contains("RenveVan getUpgradeitem normal2,2", TrackedEvents.All);
        Host.Wait(1f);
        Assert.True(Shown("normal2"));
        Assert.False(Shown("normal1"));
        Assert.Equal(new[] { "black1", "normal1", "normal2" }, MuseumDataOwn());

        Click("Btn_Main");
        Host.Wait(3f);
        Assert.Equal("GameScene", Scene);
        Assert.Equal("MainMenu", Host.Windows().Last());
    }

    [Fact]
    public void ATapOnWhatTheGameCoversIsBlocked()
    {
        // The network warning covers the menu; the museum's first-visit tour takes no taps.
        SavedData("\"CutScenes_Opening\": 1, \"LevelIndex\": 2, \"Coin\": 350");
        Host.Run("offline");
        Launch();
        Assert.Equal("nothing to click at Btn_Museum, blocked by UIRoot(Clone)/RootWindow/NetWarning/Background", Host.Run("click Btn_Museum"));
        Host.Run("online");
        Host.Wait(0.1f);
        Click("Btn_Museum");
        Host.Wait(0.5f);
        Assert.Equal("nothing to click at PartMuseumItem(Clone)#1, blocked by UIRoot(Clone)/RootWindow/Museum", Host.Run("click PartMuseumItem(Clone)#1"));
        Assert.Equal(350, GameData.GetCoin());
    }

    [Fact]
    public void ABoughtExhibitOfTheSecondChapterIsInViewAtTheStopTheCameraPansTo()
    {
        SavedData("\"CutScenes_Opening\": 1, \"LevelIndex\": 4, \"Coin\": 1000, \"_FirstShowMuseum_\": 1", "\"PlayerMuseumData\": \"{\\\"Toursit\\\": [\\\"tourist1\\\", \\\"tourist7\\\"]}\"");
        Launch();
        Click("Btn_Museum");
        Host.Wait(1.2f);
        Host.Run("drag MuseumController -3000 0");
        ClickExhibit("normal3");
        Host.Wait(3f);
        Assert.Equal(0f, CameraX);
        Vector3 seen = Camera.main.WorldToViewportPoint(MuseumSceneManager.Instance.Units.Single(u => u.m_Config.Key == "normal3").transform.position);
        Assert.InRange(seen.x, 0f, 1f);
    }

    [Fact]
    public void AtStartAnUnlockedTouristIsOfferedAndItsVideoPaysAndKeepsItInTheMuseum()
    {
        // Level 3 passed unlocks tourist1 only.
        SavedData("\"CutScenes_Opening\": 1, \"LevelIndex\": 3, \"Coin\": 100, \"_FirstShowMuseum_\": 1");
        Launch();
        Host.Wait(1f);
        Assert.Equal("MuseumScene", Scene);
        Assert.Equal("MuseumTourist", Host.Windows().Last());
        Assert.Contains("RenveVan getTourist tourist1,0,1", TrackedEvents.All);
        Assert.Equal("tourist1", Assert.Single(MuseumSceneManager.Instance.Tourists).name);
        Assert.Equal(-12f, CameraX);

        Click("Btn_Video");
        Assert.Equal(350, GameData.GetCoin());
        Assert.True(MuseumDataManager.Instance.CheckTourist("tourist1"));
        Assert.Contains("RenveVan getTourist tourist1,2,1,1", TrackedEvents.All);
        Host.Wait(4f);
        Assert.Equal(0f, CameraX);
        Assert.Equal("Museum", Host.Windows().Last());

        // Had once, it walks in the hall on every visit and is not offered again.
        Click("Btn_Main");
        Host.Wait(3f);
        Click("Btn_Museum");
        Host.Wait(1f);
        Assert.Equal("tourist1", Assert.Single(MuseumSceneManager.Instance.Tourists).name);
        Assert.Equal("Museum", Host.Windows().Last());
    }

    /// <summary>Pulls Plug1, walks to the girl's sub-level and touches her: a win.</summary>
    private static void Win()
    {
        WinTheLevel();
        Assert.Equal("GameOver", Host.Windows().Last());
    }

    private static void PlayLevelTwoFromTheMap()
    {
        Click("Btn_Level");
        InputDriver.Click(Object.FindObjectsOfType<PartLevelPoint>().Single(p => p.m_Config.Index == 1).gameObject);
        Host.Wait(3f);
        Assert.Equal("Level2", Scene);
    }

    [Fact]
    public void AnUnmetTouristDeclinedAtStartIsOfferedOnTheWayToTheMenuAndAfterALevel()
    {
        SavedData("\"CutScenes_Opening\": 1, \"LevelIndex\": 3, \"_FirstShowMuseum_\": 1");
        Launch();
        Host.Wait(1f);
        Click("Btn_NoThanks");
        Host.Wait(3f);
        Assert.Equal("MainMenu", Host.Windows().Last());
        Assert.Contains("RenveVan getTourist tourist1,3,1", TrackedEvents.All);
        Assert.False(MuseumDataManager.Instance.CheckTourist("tourist1"));

        // A lost level's Main offers it again on the way to the menu, where declining leads.
        PlayLevelTwoFromTheMap();
        Host.Run("contact Player Spikes");
        Host.Wait(4f);
        Click("GameOver/Btn_Main");
        Host.Wait(1f);
        Assert.Equal("MuseumTourist", Host.Windows().Last());
        Assert.Contains("RenveVan getTourist tourist1,0,2", TrackedEvents.All);
        Click("Btn_NoThanks");
        Host.Wait(3f);
        Assert.Equal("MainMenu", Host.Windows().Last());

        // After level 2 (a tourist level) it comes between the level and the next; its museum goes on to it.
        PlayLevelTwoFromTheMap();
        Win();
        Click("Btn_Continue");
        Host.Wait(1f);
        Assert.Contains("RenveVan getTourist tourist1,0,3", TrackedEvents.All);
        Click("Btn_Video");
        Assert.Equal(20 + 250, GameData.GetCoin());
        Host.Wait(4f);
        Assert.Equal("Museum", Host.Windows().Last());
        Assert.Null(Host.Find("Museum/Btn_Main"));

        // Offline, Next Level only warns; back online the warning goes and the next level starts.
        Host.Run("offline");
        Click("Btn_NextLevel");
        Assert.Equal("NetWarning", Host.Windows().Last());
        Host.Run("online");
        Host.Wait(0.1f);
        Click("Btn_NextLevel");
        Host.Wait(3f);
        Assert.Equal("Level3", Scene);
        Assert.Contains("RenveVan levelStart 12,skin1", TrackedEvents.All);
    }

    /// <summary>Level 4, an interview level whose award is award1, won the first time; Continue goes to the museum.</summary>
    private void ContinueAfterLevelFoursFirstClear()
    {
        SavedData("\"CutScenes_Opening\": 1, \"LevelIndex\": 3, \"_FirstShowMuseum_\": 1", Met);
        Launch();
        Click("Btn_StartGame");
        Host.Wait(5f);
        Win();
        Assert.Contains("RenveVan getExhibit award1,1", TrackedEvents.All);
        Click("Btn_Continue");
        Host.Wait(0.5f);
        Assert.Equal("MuseumInterview", Host.Windows().Last());
    }

    private const string Met = "\"PlayerMuseumData\": \"{\\\"Toursit\\\": [\\\"tourist1\\\"]}\"";

    [Fact]
    public void AnInterviewLevelsFirstClearGoesToItsChaptersInterviewWhoseVideoPaysAndRevealsTheAward()
    {
        ContinueAfterLevelFoursFirstClear();
        // Chapter 2's interview spot, close up; the award appears after a second.
        Assert.Equal(-5f, CameraX);
        Assert.Equal(6f, Camera.main.orthographicSize);
        Assert.False(Shown("award1"));
        Host.Wait(1f);
        Assert.True(Shown("award1"));
        Assert.Null(Host.Find("MuseumInterview/Dialog"));
        Host.Wait(1f);

        Click("MuseumInterview/Dialog/Btn_Video");
        Assert.Equal(20 + 400, GameData.GetCoin());
        Assert.Null(Host.Find("MuseumInterview/Dialog/Btn_NoThanks"));
        Host.Wait(2f);
        Assert.Equal("Museum", Host.Windows().Last());
        Assert.Equal(0f, CameraX);
        Assert.NotNull(Host.Find("Museum/Btn_NextLevel"));
    }

    [Fact]
    public void TheInterviewsNoThanksShowsAnInterstitialAndGoesOnToTheMuseum()
    {
        ContinueAfterLevelFoursFirstClear();
        Host.Wait(2f);
        Click("MuseumInterview/Dialog/Btn_NoThanks");
        Assert.Contains("RenveVan ads interstitial,1,12,None", TrackedEvents.All);
        Host.Wait(1f);
        Assert.Equal("Museum", Host.Windows().Last());
        Assert.Equal(20, GameData.GetCoin());
    }

    [Fact]
    public void TheRandomExhibitAfterItsLevelsFirstClearComesByVideoAndIsShownInTheNewAwardThenTheHall()
    {
        // Level 5 offers one of the unlocked normal exhibits not yet had.
        SavedData("\"CutScenes_Opening\": 1, \"LevelIndex\": 4, \"_FirstShowMuseum_\": 1",
            "\"PlayerMuseumData\": \"{\\\"Own\\\": [\\\"normal1\\\"], \\\"Toursit\\\": [\\\"tourist1\\\", \\\"tourist7\\\"]}\"");
        Launch();
        Click("Btn_StartGame");
        Host.Wait(3f);
        WinTheLevel();
        Assert.Equal(new[] { "GameOver", "MuseumRandom" }, Host.Windows());

        Click("MuseumRandom/Btn_Video");
        string got = TrackedEvents.All.Single(e => e.StartsWith("RenveVan getUpgradeitem ")).Split(' ', ',')[2];
        Assert.Contains(got, new[] { "normal2", "normal3" });
        Assert.True(MuseumDataManager.Instance.CheckOwn(got));
        Assert.Equal("NewAward", Host.Windows().Last());
        Assert.Equal(got, Host.Find("NewAward/Im_IconNormal").GetComponent<Image>().sprite.name);

        // The new-award window closes by itself into the museum, which lowers its panel and reveals the exhibit.
        Host.Wait(2.5f);
        Assert.Equal("MuseumScene", Scene);
        Assert.False(Shown(got));
        Host.Wait(1f);
        Assert.True(Shown(got));
        Assert.NotNull(Host.Find("Museum/Bottom/Btn_In"));
        Assert.NotNull(Host.Find("Museum/Btn_NextLevel"));
    }

    private static string[] MuseumDataOwn()
    {
        return JsonUtility.FromJson<MuseumData>(PlayerPrefs.GetString("PlayerMuseumData", "")).Own.ToArray();
    }
}
