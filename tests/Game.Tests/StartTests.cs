/*
 * Runs whole game launches through GameTest's Launch, Click and Host helpers and checks what a
 * start shows. The state set before Launch decides which way the start goes: the GAME_GDPR
 * environment variable for the consent window, and SavedData for the main menu. After that, each
 * test reads the scene, the window stack, UI labels, saved flags, tracked events and the recorded
 * native calls. The last test loads GameScene a second time and checks that the UI manager is not
 * duplicated.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class StartTests : GameTest
{
    [Fact]
    public void AnEuUserFirstConsentsThenTheOpeningCutSceneLoads()
    {
        // The variable has to be set before Launch, so that the start finds a user without consent
        // and opens the GDPR window over the loading window.
        System.Environment.SetEnvironmentVariable("GAME_GDPR", "NO_USER_CONSENT");
        Launch();
        Assert.Equal(new[] { "LaunchLoading", "GDPR" }, Host.Windows());

        Click("GDPR/Page0/Btn_Accept");
        // The one-second wait lets the accept take effect and the cut scene load.
        Host.Wait(1);

        Assert.Equal("CutScene", Scene);
        Assert.True(GameData.GetGDPR_EUUser());
        Assert.True(GameData.GetGDPR_Verify());
        Assert.True(GameData.GetGDPR_ADS() && GameData.GetGDPR_Analytics());
        // Accepting is expected to set all four saved GDPR flags and to track this exact event
        // text.
        Assert.Contains("RenveVan gdpr 3", TrackedEvents.All);
    }

    [Fact]
    public void ALaterStartShowsTheMainMenuWithTheSavedLevelCoinsAndRedPoints()
    {
        // The first login is put three days back. It is written as year-month-day with unpadded
        // numbers, and the start is expected to track the third-day event for it.
        System.DateTime first = System.DateTime.Now.AddDays(-3);
        // The saved opening flag skips the cut scene, so the start goes straight to GameScene.
        SavedData("\"CutScenes_Opening\": 1, \"LevelIndex\": 2, \"Coin\": 350",
            "\"FirstLoginDate\": \"" + first.Year + "-" + first.Month + "-" + first.Day + "\"");
        Launch();

        Assert.Equal("GameScene", Scene);
        Assert.Equal("MainMenu", Host.Windows().Last());
        // The start button's label is built from the saved LevelIndex of 2.
        Assert.Equal("第3关", Host.Find("Btn_StartGame/Label_LevelNum").GetComponent<Text>().text);
        Assert.Equal("350", Host.Find("Root_PlayerInfo/PlayerInfo(Clone)/Coin/Label_Num").GetComponent<Text>().text);
        // 350 coins buy the 300-coin skin, so the skin button shows its red point.
        Assert.NotNull(Host.Find("Btn_Skin/RedPoint_Skin"));
        // The third day after the first launch is tracked once the UI root is up.
        Assert.Contains("EventTracking d3_retained", TrackedEvents.All);
    }

    [Fact]
    public void ShareWritesTheIconAndAsksTheNativeShare()
    {
        SavedData("\"CutScenes_Opening\": 1");
        Launch();

        Click("Btn_Share");
        string icon = Application.persistentDataPath + "/_ShareIcon.png";
        Assert.True(File.Exists(icon));
        // Device.Calls records native calls as text. The share call has to begin with the path of
        // the icon written above.
        Assert.Contains(Device.Calls, c => c.StartsWith("SharePhoto " + icon));
    }

    [Fact]
    public void ASecondGameSceneLoadKeepsOneUIManager()
    {
        SavedData("\"CutScenes_Opening\": 1");
        Launch();
        UIManager first = UIManager.Instance;

        // A second UIRoot and a reload of GameScene must leave the first UIManager in place, with
        // only one instance alive.
        Object.Instantiate(Resources.Load("UI/UIRoot"));
        UnityEngine.SceneManagement.SceneManager.LoadScene("GameScene");
        Host.Wait(1);

        Assert.Same(first, UIManager.Instance);
        Assert.Single(Object.FindObjectsOfType<UIManager>());
        // This overload counts only the items equal to "MainMenu". Exactly one has to be listed,
        // and other windows may also be present.
        Assert.Single(Host.Windows(), "MainMenu");
    }
}
