/*
 * Checks LevelSetting's lookups on a setting built in memory. The lookups are a level found by its
 * Index, with a fallback for indexes outside the levels, and the chapter that follows a given one,
 * which wraps around at the end.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class SettingTests
{
    /// <summary>
    /// Chapter c holds levels c*2 and c*2+1, so chapter 0 has levels 0 and 1 and chapter 1 has
    /// levels 2 and 3: four levels, indexes 0 to 3.
    /// </summary>
    private static LevelSetting TwoChapters()
    {
        var setting = new LevelSetting();
        setting.Chapters = Enumerable.Range(0, 2).Select(c =>
        {
            var chapter = new LevelChapterConfig();
            chapter.ChapterIndex = c;
            chapter.Levels = Enumerable.Range(c * 2, 2).Select(i =>
            {
                var level = new LevelConfig();
                level.Index = i;
                return level;
            }).ToArray();
            return chapter;
        }).ToArray();
        return setting;
    }

    [Fact]
    public void AnIndexOutsideTheLevelsFallsBackToTheFirstLevel()
    {
        LevelSetting setting = TwoChapters();
        // Index 3 is the last level, in chapter 1. Both 4 and -1 lie outside 0 to 3, and each is
        // expected to give back level 0.
        Assert.Equal(3, setting.GetLevelByIndex(3).Index);
        Assert.Equal(0, setting.GetLevelByIndex(4).Index);
        Assert.Equal(0, setting.GetLevelByIndex(-1).Index);
    }

    [Fact]
    public void TheNextChapterOfTheLastIsTheFirst()
    {
        LevelSetting setting = TwoChapters();
        // The lookup returns the chapter object itself. From the last chapter it wraps back to the
        // first.
        Assert.Same(setting.Chapters[1], setting.GetNextChapter(setting.Chapters[0]));
        Assert.Same(setting.Chapters[0], setting.GetNextChapter(setting.Chapters[1]));
    }
}
