/*
 * Configuration loaded from Resources that lists level chapters, flattens their levels into one
 * ordered list, and maps a level back to its chapter or to the next chapter.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using UnityEngine;

[CreateAssetMenu(menuName = "Game Config/Level Setting")]
public class LevelSetting : ScriptableObject
{
	private static LevelSetting _Instance;
	public static LevelSetting Instance
	{
		get
		{
			if (_Instance == null)
			{
				_Instance = Resources.Load<LevelSetting>("Level Setting");
			}
			return _Instance;
		}
	}
	public LevelChapterConfig[] Chapters;
	private List<LevelConfig> List_Level;
	public IList<LevelConfig> Levels
	{
		get
		{
			// The flattened list is built once and cached, so later changes to Chapters do not
			// show up here.
			if (List_Level == null)
			{
				List_Level = new List<LevelConfig>();
				for (var i = 0; i < Chapters.Length; i++)
				{
					List_Level.AddRange(Chapters[i].Levels);
				}
			}
			return List_Level.AsReadOnly();
		}
	}
	public LevelConfig GetLevelByIndex(int index)
	{
		// Any index out of range, negative or past the end, falls back to the first level.
		if (index >= Levels.Count || index < 0)
		{
			index = 0;
		}
		return Levels[index];
	}
	public LevelChapterConfig GetLevelChapter(LevelConfig config)
	{
		for (var i = 0; i < Chapters.Length; i++)
		{
			for (var j = 0; j < Chapters[i].Levels.Length; j++)
			{
				// A chapter matches if any of its levels has the config's Index or its bonus level
				// does. The bonus test sits inside the level loop, so a chapter with no levels
				// never matches on its bonus level.
				if (Chapters[i].Levels[j].Index == config.Index || (Chapters[i].BonusLevel != null && Chapters[i].BonusLevel.Index == config.Index))
				{
					return Chapters[i];
				}
			}
		}
		return null;
	}
	public LevelChapterConfig GetNextChapter(LevelChapterConfig nowChapter)
	{
		// The last chapter wraps around to the first.
		if (nowChapter == Chapters[Chapters.Length - 1])
		{
			return Chapters[0];
		}
		for (var i = 0; i < Chapters.Length; i++)
		{
			if (Chapters[i] == nowChapter)
			{
				return Chapters[i + 1];
			}
		}
		return null;
	}
	[ContextMenu("Load Config")]
	void LoadConfig()
	{
	}
}
