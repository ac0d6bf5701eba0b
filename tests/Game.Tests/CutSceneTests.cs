using System.Linq;
using UnityEngine;
using Xunit;

public class CutSceneTests : GameTest
{
    [Fact]
    public void TheFirstStartPlaysTheOpeningToItsEndThenTheFirstLevelAndALaterStartSkipsIt()
    {
        Launch();
        Assert.Equal("CutScene", Scene);
        Assert.Contains("RenveVan story 0,Opening", TrackedEvents.All);
        Assert.False(Camera.main.GetComponent<GrayScreen>().enabled);

        // The opening started about 2 s ago; its gray-screen clip starts at 2 s, its over clip at 3 s.
        Host.Wait(0.5f);
        Assert.True(Camera.main.GetComponent<GrayScreen>().enabled);
        Assert.DoesNotContain("RenveVan story 1,Opening", TrackedEvents.All);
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

        Assert.Equal("Common:button", Common.LastSoundEffect);
        Assert.Contains("RenveVan story 2,Opening", TrackedEvents.All);
        Assert.True(CutSceneManager.GetCutScenesPlayed(CutSceneManager.ECutScenesType.Opening));
        Assert.Contains("RenveVan story 0,Chapter1_Opening", TrackedEvents.All);

        Click("UICutScene/Btn_Skip");
        Host.Wait(1);
        Assert.Equal("Level1", Scene);
        Assert.Contains("RenveVan story 2,Chapter1_Opening", TrackedEvents.All);
        Assert.DoesNotContain(TrackedEvents.All, e => e.StartsWith("RenveVan story 1"));
    }
}
