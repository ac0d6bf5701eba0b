using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

/// <summary>The level scenes (the host builds each as Resources/Levels/Scene/Level): map, play, pins, win, lose, hint, pause.</summary>
public class LevelTests : GameTest
{
    /// <summary>A later start with the saved level, then Play: the level scene loads and the hero walks in.</summary>
    private void Play(int savedLevel, string strings = "")
    {
        SavedData("\"CutScenes_Opening\": 1, \"LevelIndex\": " + savedLevel, strings);
        Launch();
        Click("Btn_StartGame");
        Assert.Contains("Preloading", Host.Windows());
        Host.Wait(3);
    }

    /// <summary>Saved museum data with every tourist met, so that none is offered past level 3.</summary>
    private const string MetEveryTourist = "\"PlayerMuseumData\": \"{\\\"Toursit\\\": [\\\"tourist1\\\", \\\"tourist7\\\", \\\"tourist14\\\"]}\"";

    private static Vector3 Position(string path)
    {
        return Host.Find(path).transform.position;
    }

    [Fact]
    public void TheLevelMapShowsPassedCurrentAndLockedPointsAndStartsAChosenOne()
    {
        SavedData("\"CutScenes_Opening\": 1, \"LevelIndex\": 1");
        Launch();
        Click("Btn_Level");
        Host.Wait(1);
        Assert.Equal("Level", Host.Windows().Last());
        var points = Object.FindObjectsOfType<PartLevelPoint>().OrderBy(p => p.m_Config.Index).ToArray();
        Assert.Equal(6, points.Length);
        Assert.Equal(new[] { false, true, false }, points.Take(3).Select(p => p.Im_Red.gameObject.activeSelf));
        Assert.Equal(new[] { false, false, true }, points.Take(3).Select(p => p.Im_Lock.gameObject.activeSelf));
        Assert.Equal("1", points[0].Label_Num.text);
        Assert.False(points[2].Label_Num.gameObject.activeSelf);

        // A locked point only shows a tip; Close goes back to the main menu.
        InputDriver.Click(points[2].gameObject);
        Assert.Equal("FloatingTips", Host.Windows().Last());
        Click("Level/Btn_Close");
        Assert.Equal("MainMenu", Host.Windows().Last());

        // A passed point starts its level, chosen from the map.
        Click("Btn_Level");
        InputDriver.Click(Object.FindObjectsOfType<PartLevelPoint>().Single(p => p.m_Config.Index == 0).gameObject);
        Host.Wait(3);
        Assert.Equal("Level1", Scene);
        Assert.Contains("RenveVan levelStart 2,skin1", TrackedEvents.All);
    }

    [Fact]
    public void PlayShowsTheLevelNumberAndItsSubLevelsAndTheHeroWalksToTheStart()
    {
        Play(1);
        Assert.Equal("Level2", Scene);
        Assert.Equal("GamePlay", Host.Windows().Last());
        Assert.Equal("第2关", Host.Find("GamePlay/Label_LevelNum").GetComponent<Text>().text);
        Assert.NotNull(Host.Find("LevelPoint/Point0/Now"));
        Assert.NotNull(Host.Find("LevelPoint/Point1"));
        Assert.Null(Host.Find("LevelPoint/Point1/Now"));
        Assert.Null(Host.Find("LevelPoint/Point2"));
        Assert.Null(Host.Find("GamePlay/Btn_Replay"));
        Assert.NotNull(Host.Find("GamePlay/Btn_Hint"));
        Assert.Contains("RenveVan levelStart 1,skin1", TrackedEvents.All);

        // The hero walked from the spawn point (-3) to within reach of the start point (-1.5).
        Assert.False(PlayerController.Instance.IsMoveToPoint);
        Assert.InRange(Position("Player").x, -2.6f, -2f);
    }

    [Fact]
    public void APinMovesOutByTapOrByADragPastTheThresholdOneAtATime()
    {
        Play(1);
        // A sideways drag or one short of the threshold leaves the pin where it is.
        Host.Run("drag Plug2 200 0");
        Host.Run("drag Plug2 0 0.2");
        Host.Wait(1);
        Assert.Equal(0.8f, Position("Plug2").x);
        Assert.Null(Host.Find("GamePlay/Btn_Replay"));

        // Dragged along its axis past the threshold it slides out; a tap on another pin meanwhile is dropped.
        Host.Run("drag Plug2 0 1");
        Click("Plug1");
        Host.Wait(1);
        Assert.Null(Host.Find("Plug2"));
        Assert.Equal(Vector3.zero, Position("Plug1"));
        Assert.Equal("1;", GameManager.Instance.GetPlugSequence());
        Assert.NotNull(Host.Find("GamePlay/Btn_Replay"));
        Assert.Equal(0, GameManager.Instance.NowLevelIndex);

        // The last key pin, tapped, ends the sub-level.
        Click("Plug1");
        Host.Wait(1);
        Assert.Null(Host.Find("Plug1"));
        Assert.Equal("1;0;", GameManager.Instance.GetPlugSequence());
        Assert.True(GameManager.Instance.GetLevelObjControllers<ILevelTarget>().All(t => t.IsUnlock));
    }

    [Fact]
    public void AKeyPinFreesItsLinkAndABlockedPinOrSlideBouncesBack()
    {
        Play(1);
        // Plug1 hits Plug2 on its way out: it shakes, sparks and goes back; the next tap is taken.
        Click("Plug1");
        Host.Run("contact Plug1 Plug2");
        Assert.Equal("Common:plug2", Common.LastSoundEffect);
        Assert.NotNull(Host.Find("huoxing(Clone)"));
        Host.Wait(1);
        Assert.Equal(Vector3.zero, Position("Plug1"));
        Assert.Equal("", GameManager.Instance.GetPlugSequence());

        // Pulled out, the key pin frees Plug2 as a target: the sub-level is done.
        Click("Plug1");
        Host.Wait(1);
        Assert.NotNull(Host.Find("Plug2"));
        Assert.True(Host.Find("Plug2").GetComponent<PlugUnit>().IsUnlock);
    }

    [Fact]
    public void TheNextSubLevelStartsOnceTheCameraSettlesOnItAndItsPinsWinTheLevel()
    {
        Play(1);
        Click("Plug1");
        Host.Wait(4);
        // While the hero walks on, the Mask keeps the next sub-level's pins from a tap.
        Assert.Contains("blocked by", Host.Run("drag Slide 1 0"));
        Host.Wait(3);
        Assert.Equal(1, GameManager.Instance.NowLevelIndex);
        Assert.InRange(Camera.main.transform.position.x, 0.99f, 1f);

        // The slide goes to its other end by a drag, and back when blocked on the way.
        float home = Position("Slide/RootPlug").x;
        Host.Run("drag Slide 1 0");
        Assert.Equal("Common:slideplug", Common.LastSoundEffect);
        Host.Wait(1);
        Assert.Equal(home + 2.6f, Position("Slide/RootPlug").x, 3);
        Click("Slide");
        Host.Run("contact Slide Plug2");
        Host.Wait(1);
        Assert.Equal(home + 2.6f, Position("Slide/RootPlug").x, 3);

        // The last sub-level's targets all free: the level is won.
        Host.Wait(8);
        Assert.NotNull(Host.Find("GameOver/Win"));
    }

    [Fact]
    public void WinningPaysTheCoinsAndSkinProgressSavesTheNextLevelAndContinuesToIt()
    {
        Play(1);
        WinTheLevel();
        Assert.Equal("GameOver", Host.Windows().Last());
        Assert.NotNull(Host.Find("GameOver/Win"));
        Assert.Null(Host.Find("GameOver/Lose"));
        Assert.Equal(20, GameData.GetCoin());
        Assert.Equal(50, SkinManager.Instance.CurrentProgressValue);
        Assert.Equal("50%", Host.Find("Label_SkinProgress").GetComponent<Text>().text);
        Assert.Equal(2, GameData.GetLevelIndex());
        Assert.Equal(2, GameData.GetLevelLastPlay());
        Assert.Contains(TrackedEvents.All, e => e.StartsWith("RenveVan levelEnd") && e.EndsWith(",1,0;,0"));

        // The more-coin video pays four times the level's coins.
        Click("Btn_MoreCoin");
        Assert.Equal(100, GameData.GetCoin());
        Assert.Null(Host.Find("Btn_MoreCoin"));

        Click("Btn_Continue");
        Host.Wait(3);
        Assert.Equal("Level3", Scene);
        Assert.Contains("RenveVan levelStart 6,skin1", TrackedEvents.All);
    }

    [Fact]
    public void ATriggerActionChecksTheTargetsOnceItsObjectIsGone()
    {
        Play(1);
        Click("Plug1");
        Host.Wait(5);
        // In the girl's sub-level (no key left) the hero touches a lever that removes a rope a second later.
        var lever = new GameObject("Lever");
        lever.tag = "TriggerAction";
        lever.AddComponent<Rigidbody2D>();
        LevelTargetTriggerAction action = lever.AddComponent<LevelTargetTriggerAction>();
        action.TargetObj = new GameObject("Rope");
        action.DestroyDelay = 1;
        Host.Run("contact Player Lever");
        Host.Wait(0.5f);
        Assert.NotNull(Host.Find("Rope"));
        Assert.False(GameManager.Instance.IsGameOver);
        Host.Wait(0.6f);
        Assert.Null(Host.Find("Rope"));
        Assert.True(GameManager.Instance.IsWin);
    }

    [Fact]
    public void TheLastLevelWonMarksEveryLevelClearedAndContinueEndsOnTheMainMenu()
    {
        Play(5, MetEveryTourist);
        WinTheLevel();
        Assert.Equal(6, GameData.GetLevelIndex());
        Assert.Equal(0, GameData.GetLevelLastPlay());
        Assert.Contains("EventTracking completed_all_levels", TrackedEvents.All);

        // Continue plays the chapter's ending, then goes back to the menu.
        Click("Btn_Continue");
        Host.Wait(4);
        Assert.Equal("GameScene", Scene);
        Assert.Equal("MainMenu", Host.Windows().Last());
    }

    [Fact]
    public void ALevelWonAgainFromTheMapLeavesTheSavedProgressAlone()
    {
        SavedData("\"CutScenes_Opening\": 1, \"LevelIndex\": 3", MetEveryTourist);
        Launch();
        Click("Btn_Level");
        InputDriver.Click(Object.FindObjectsOfType<PartLevelPoint>().Single(p => p.m_Config.Index == 1).gameObject);
        Host.Wait(3);
        WinTheLevel();
        Assert.Equal(3, GameData.GetLevelIndex());
        Assert.Equal(0, SkinManager.Instance.CurrentProgressValue);
        Assert.Equal(20, GameData.GetCoin());
    }

    [Fact]
    public void ADeadlyContactLosesAndTheLoseCountdownReplaysTheLevelByItself()
    {
        Play(1);
        Host.Run("contact Player Spikes");
        Host.Wait(4);
        Assert.Equal("GameOver", Host.Windows().Last());
        Assert.NotNull(Host.Find("GameOver/Lose/Hint"));
        Assert.Null(Host.Find("GameOver/Win"));
        Assert.Equal(1, GameData.GetLevelIndex());
        Assert.Contains(TrackedEvents.All, e => e.StartsWith("RenveVan levelEnd") && e.EndsWith(",0,,0"));

        Host.Wait(5);
        Assert.Equal("5", Host.Find("Label_HintProgress").GetComponent<Text>().text);
        Host.Wait(6);
        Assert.Equal("Level2", Scene);
        Assert.Equal("GamePlay", Host.Windows().Last());
        Assert.Contains("RenveVan levelStart 11,skin1", TrackedEvents.All);
    }

    [Fact]
    public void FifteenLostTargetsAlsoLoseAndTheLoseButtonsReplayOrGoToTheMenu()
    {
        Play(2);
        // Targets worth 15 fall into lava: the hero has lost.
        var treasure = new GameObject("Treasure");
        treasure.AddComponent<Rigidbody2D>();
        LevelTargetUnit target = treasure.AddComponent<LevelTargetUnit>();
        target.AddValue = 15;
        target.ShowEffect = false;
        var lava = new GameObject("Lava");
        lava.layer = LayerMask.NameToLayer("Lava");
        lava.AddComponent<Rigidbody2D>();
        Host.Run("contact Treasure Lava");
        Host.Wait(4);
        Assert.NotNull(Host.Find("GameOver/Lose"));

        Click("Lose/Btn_Replay");
        Host.Wait(3);
        Assert.Equal("GamePlay", Host.Windows().Last());
        Assert.Contains("RenveVan levelStart 9,skin1", TrackedEvents.All);

        // No Thanks replays too, and asks for an interstitial once the level is loaded.
        Host.Run("contact Player Spikes");
        Host.Wait(4);
        Click("Btn_NoThanks");
        Host.Wait(3);
        Assert.Equal("Level3", Scene);
        Assert.Contains("RenveVan levelStart 10,skin1", TrackedEvents.All);
        Assert.Contains(TrackedEvents.All, e => e.StartsWith("RenveVan ads interstitial,") && e.Contains(",5,"));

        Host.Run("contact Player Spikes");
        Host.Wait(4);
        Click("GameOver/Btn_Main");
        Host.Wait(3);
        Assert.Equal("GameScene", Scene);
        Assert.Equal("MainMenu", Host.Windows().Last());
    }

    [Fact]
    public void ReplayReloadsTheLevelAndHintReplaysItsStepsAndPointsAtTheLastPin()
    {
        Play(1);
        Click("Plug2");
        Host.Wait(1);
        Click("GamePlay/Btn_Replay");
        Host.Wait(3);
        Assert.NotNull(Host.Find("Plug2"));
        Assert.Contains(TrackedEvents.All, e => e.StartsWith("RenveVan levelEnd") && e.EndsWith(",2,1;,0"));
        Assert.Contains("RenveVan levelStart 4,skin1", TrackedEvents.All);

        // The hint is a rewarded video; the level reloads and plays every hint step but the last.
        Click("GamePlay/Btn_Hint");
        Host.Wait(2);
        Assert.Contains(TrackedEvents.All, e => e.StartsWith("RenveVan levelEnd") && e.EndsWith(",3,,0"));
        Assert.Contains("RenveVan levelStart 5,skin1", TrackedEvents.All);
        Assert.True(GameManager.Instance.IsNowLevelHint);
        Assert.NotNull(Host.Find("GamePlay/Mask"));
        Assert.Null(Host.Find("GamePlay/Btn_Hint"));
        Assert.EndsWith("blocked by UIRoot(Clone)/RootWindow/GamePlay/Mask", Host.Run("click Plug1"));
        Host.Wait(2);
        Assert.Null(Host.Find("Plug2"));
        Assert.NotNull(Host.Find("Plug1"));
        Assert.Null(Host.Find("GamePlay/Mask"));
        Assert.Equal(Position("Plug1"), Position("HintHand(Clone)"));

        // The hand goes once its pin is pulled.
        Click("Plug1");
        Host.Wait(1);
        Assert.Null(Host.Find("HintHand(Clone)"));
    }

    [Fact]
    public void PauseStopsTimeSwitchesSoundMusicAndVibrationAndLeavesByCloseOrMain()
    {
        Play(1);
        Click("GamePlay/Btn_Pause");
        Assert.Equal("GamePause", Host.Windows().Last());
        Assert.Equal(0, Time.timeScale);
        Click("GamePause/Audio/On");
        Click("GamePause/BGM/On");
        Click("GamePause/Vibrate/On");
        Assert.True(WJSound2D.MuteSoundEffect);
        Assert.True(WJSound2D.MuteBackground);
        Assert.False(GameData.GetVibrate());
        Assert.NotNull(Host.Find("GamePause/Audio/Off"));
        Assert.Null(Host.Find("GamePause/Audio/On"));
        Click("GamePause/Audio/Off");
        Assert.False(WJSound2D.MuteSoundEffect);

        Click("GamePause/Btn_Close");
        Assert.Equal(1, Time.timeScale);
        Assert.Equal("GamePlay", Host.Windows().Last());

        // Reopened, it shows the saved switches; Main goes back to the menu with time running.
        Click("GamePlay/Btn_Pause");
        Assert.NotNull(Host.Find("GamePause/BGM/Off"));
        Assert.NotNull(Host.Find("GamePause/Vibrate/Off"));
        Click("GamePause/Btn_Main");
        Host.Wait(3);
        Assert.Equal(1, Time.timeScale);
        Assert.Equal("GameScene", Scene);
        Assert.Equal("MainMenu", Host.Windows().Last());
    }
}
