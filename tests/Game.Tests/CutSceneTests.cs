/*
 * Drives the game's cut scenes through the test host: each test seeds the save with SavedData,
 * calls Launch, clicks objects by path and moves game time on with Host.Wait. It then checks the
 * loaded Scene, the open windows and the story analytics events. In those events the number is 0
 * when a cut scene starts, 1 when it plays to its end and 2 when Btn_Skip ends it. A test that
 * launches twice asserts Engine.Exceptions is empty before Engine.Reset, so a fault in the first
 * run fails there.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class CutSceneTests : GameTest
{
    /// <summary>Every museum tourist met already, so a later start goes to the main menu.</summary>
    private const string Met = "\"PlayerMuseumData\": \"{\\\"Toursit\\\": [\\\"tourist1\\\", \\\"tourist7\\\", \\\"tourist14\\\"]}\"";

    [Fact]
    public void TheFirstStartPlaysTheOpeningToItsEndThenTheFirstLevelAndALaterStartSkipsIt()
    {
        // With no saved data, the first launch lands in CutScene with the Opening started and
        // GrayScreen still off.
        Launch();
        Assert.Equal("CutScene", Scene);
        Assert.Contains("RenveVan story 0,Opening", TrackedEvents.All);
        Assert.False(Camera.main.GetComponent<GrayScreen>().enabled);

        // The opening started about 2 s ago; its gray-screen clip starts at 2 s, its over clip at 3 s.
        Host.Wait(0.5f);
        // 0.5 s on puts the opening near 2.5 s: past its gray-screen clip, before its over clip at
        // 3 s.
        Assert.True(Camera.main.GetComponent<GrayScreen>().enabled);
        Assert.DoesNotContain("RenveVan story 1,Opening", TrackedEvents.All);
        // 0.7 s more reaches about 3.2 s, past the over clip, so the end event is logged and the
        // Opening is recorded as played.
        Host.Wait(0.7f);
        Assert.Contains("RenveVan story 1,Opening", TrackedEvents.All);
        Assert.True(CutSceneManager.GetCutScenesPlayed(CutSceneManager.ECutScenesType.Opening));

        // The preloader opens the first level, which plays its chapter's opening first.
        Assert.Contains("RenveVan story 0,Chapter1_Opening", TrackedEvents.All);
        Host.Wait(2);
        Assert.Contains("RenveVan story 1,Chapter1_Opening", TrackedEvents.All);
        Assert.Equal("Level1", Scene);

        Assert.Empty(Engine.Exceptions);
        Engine.Reset();
        // Clearing the events makes the second launch's check see only its own run; the recorded
        // Opening sends it straight to GameScene.
        TrackedEvents.Clear();
        Launch();
        Assert.Equal("GameScene", Scene);
        Assert.DoesNotContain(TrackedEvents.All, e => e.StartsWith("RenveVan story"));
    }

    [Fact]
    public void TheSkipButtonEndsTheCutSceneEarlyWithTheSameEnd()
    {
        Launch();
        Host.Wait(1);
        Click("UICutScene/Btn_Skip");
        Host.Wait(0.1f);

        // Even when skipped, the Opening is recorded as played and Chapter1_Opening starts, just
        // as after a full play.
        Assert.Equal("Common:button", Common.LastSoundEffect);
        Assert.Contains("RenveVan story 2,Opening", TrackedEvents.All);
        Assert.True(CutSceneManager.GetCutScenesPlayed(CutSceneManager.ECutScenesType.Opening));
        Assert.Contains("RenveVan story 0,Chapter1_Opening", TrackedEvents.All);

        // Skipping the chapter opening too reaches Level1; no story event with 1 means neither cut
        // scene played to its end.
        Click("UICutScene/Btn_Skip");
        Host.Wait(1);
        Assert.Equal("Level1", Scene);
        Assert.Contains("RenveVan story 2,Chapter1_Opening", TrackedEvents.All);
        Assert.DoesNotContain(TrackedEvents.All, e => e.StartsWith("RenveVan story 1"));
    }

    [Fact]
    public void AChaptersOpeningAndEndingReplayFromTheLevelMapAndReturnToIt()
    {
        // In the ending test below, LevelIndex 2 starts chapter 1's last level, so at 3 that level
        // is passed: its ending shows on the map and the next start plays Chapter2_Opening.
        SavedData("\"CutScenes_Opening\": 1, \"LevelIndex\": 3", Met);
        Launch();
        Click("Btn_Level");
        Host.Wait(1);
        // Chapter 2's ending stays hidden until its last level is passed.
        Assert.Null(Host.Find("Btn_Ending#2"));

        Click("Btn_Ending");
        // The replay loads CutScene within 0.2 s; 2 s later it has ended and GameScene is back
        // with the Level window on top.
        Host.Wait(0.2f);
        Assert.Equal("CutScene", Scene);
        Host.Wait(2);
        Assert.Contains("RenveVan story 1,Chapter1_Ending", TrackedEvents.All);
        Assert.Equal("GameScene", Scene);
        Assert.Equal("Level", Host.Windows().Last());

        Click("Btn_Opening");
        Host.Wait(2.2f);
        Assert.Contains("RenveVan story 1,Chapter1_Opening", TrackedEvents.All);
        Assert.Equal("Level", Host.Windows().Last());
    }

    [Fact]
    public void ALevelWithAnOpeningPlaysItBeforeTheLevel()
    {
        SavedData("\"CutScenes_Opening\": 1, \"LevelIndex\": 3", Met);
        Launch();
        Click("Btn_StartGame");
        Host.Wait(0.2f);
        Assert.Equal("CutScene", Scene);
        Assert.Contains("RenveVan story 0,Chapter2_Opening", TrackedEvents.All);
        Host.Wait(2);
        Assert.Equal("Level4", Scene);
        Assert.Contains("RenveVan levelStart 1,skin1", TrackedEvents.All);
    }

    [Fact]
    public void ContinuingAfterTheChaptersLastLevelPlaysItsEndingThenOffersTheBonusLevel()
    {
        SavedData("\"CutScenes_Opening\": 1, \"LevelIndex\": 2");
        Launch();
        Click("Btn_StartGame");
        Host.Wait(3);
        // Continue plays the chapter's ending here because the won level was the chapter's last.
        WinTheLevel();
        Click("Btn_Continue");
        Host.Wait(0.2f);
        Assert.Contains("RenveVan story 0,Chapter1_Ending", TrackedEvents.All);

        // After the ending, the first clear of the bonus-entry level goes on to the bonus level's cut scene,
        // which stops at its pause clip under the bonus window.
        Host.Wait(2.5f);
        Assert.Contains("RenveVan story 1,Chapter1_Ending", TrackedEvents.All);
        Assert.Contains("RenveVan story 0,Chapter1_Bonus", TrackedEvents.All);
        Assert.Equal(EMTLevelStartType.GameOverContinueBonusLevel, UIGamePlay.LevelStartType);
        Host.Wait(2);
        Assert.Equal("BonusLevel", Host.Windows().Last());
        Assert.Equal("CutScene", Scene);

        // No Thanks goes on to the level after the entry level.
        Click("Btn_NoThanks");
        // Declining lets the paused bonus cut scene play to its end at once, before Level4 loads.
        Assert.Contains("RenveVan story 1,Chapter1_Bonus", TrackedEvents.All);
        Host.Wait(3);
        Assert.Equal("Level4", Scene);
        Assert.Contains("RenveVan levelStart 14,skin1", TrackedEvents.All);
    }

    [Fact]
    public void TheBonusLevelOnTheMapOpensOnceItsEntryLevelIsPassedAndItsVideoResumesTheCutScene()
    {
        SavedData("\"CutScenes_Opening\": 1, \"LevelIndex\": 2");
        Launch();
        Click("Btn_Level");
        Click("LevelBonus(Clone)");
        // At LevelIndex 2 the entry level is not yet passed, so the bonus level shows only a
        // floating tip and starts no cut scene.
        Assert.Equal("FloatingTips", Host.Windows().Last());
        Assert.DoesNotContain(TrackedEvents.All, e => e.StartsWith("RenveVan story"));

        Assert.Empty(Engine.Exceptions);
        Engine.Reset();
        SavedData("\"CutScenes_Opening\": 1, \"LevelIndex\": 3", Met);
        Launch();
        Click("Btn_Level");
        Click("LevelBonus(Clone)");
        Host.Wait(2);
        Assert.Equal("BonusLevel", Host.Windows().Last());
        // No Thanks from the map goes back to the main menu.
        Click("Btn_NoThanks");
        Host.Wait(3);
        Assert.Equal("GameScene", Scene);
        Assert.Equal("MainMenu", Host.Windows().Last());

        Click("Btn_Level");
        Click("LevelBonus(Clone)");
        Host.Wait(2);
        // Offline the video fails: the window stays and the cut scene stays paused.
        Host.Run("offline");
        Click("Btn_Video");
        Host.Wait(2);
        Assert.Equal("BonusLevel", Host.Windows().Last());
        Assert.Equal("CutScene", Scene);
        // Back online, the video request reaches the device and closes the window at once; the
        // paused cut scene then runs to its end and BonusLevel1 loads.
        Host.Run("online");
        Click("Btn_Video");
        Assert.Contains("PlayGetFreeRewardVideo Mt110Skip", Device.Calls);
        Assert.DoesNotContain("BonusLevel", Host.Windows());
        Host.Wait(1.5f);
        Assert.Contains("RenveVan story 1,Chapter1_Bonus", TrackedEvents.All);
        Host.Wait(3);
        Assert.Equal("BonusLevel1", Scene);
        Assert.Contains("RenveVan levelStart 3,skin1", TrackedEvents.All);
    }
}
