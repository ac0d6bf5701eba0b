/*
 * Builds one chapter on the level map: background, title, opening and ending cutscene buttons, and
 * a row of spawned level points. Init must run first, because it fills m_Config, which both button
 * handlers read. Init also starts ReSort, which runs after the layout group has placed the points.
 * Each handler plays a cutscene and, once it finishes, returns to the main menu and then reopens
 * the level window.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UI.Localization;
using UnityEngine;
using UnityEngine.UI;

public class PartLevelChapter : MonoBehaviour
{
	public PartLevelPoint Obj_LevelPoint;
	[Space]
	public Transform RootPoint;
	public RawImage Im_BG;
	public Image Im_Opening;
	public Image Im_Ending;
	public Text Label_Title;
	public Button Btn_Opening;
	public Button Btn_Ending;
	public int Index;
	public LevelChapterConfig m_Config;
	/// <summary>
	/// Set in Init to the Index of the last level whose PopWinType is BonusLevel; left unchanged
	/// when no level has that type.
	/// </summary>
	public int BonusLevelUnlockIndex;

	/// <summary>
	/// Levels must hold at least one entry, since the first and last entries are indexed directly.
	/// </summary>
	public void Init(int index, LevelChapterConfig config)
	{
		this.Index = index;
		this.m_Config = config;
		this.Im_BG.texture = (Resources.Load<Texture>("Texture/ChapterBackground/" + this.m_Config.ChapterBackground));
		this.Label_Title.text = string.Format(LocalizationSetting.Instance.GetString("2007"), this.m_Config.Title);
		int levelIndex = GameData.GetLevelIndex();
		this.Btn_Opening.gameObject.SetActive(levelIndex >= this.m_Config.Levels[0].Index);
		// While its button is shown, the static opening image is hidden. The next line hides the whole
		// marker when the chapter has no opening cutscene.
		this.Im_Opening.enabled = (!this.Btn_Opening.gameObject.activeSelf);
		this.Im_Opening.gameObject.SetActive(!string.IsNullOrEmpty(this.m_Config.Levels[0].AnimeOpeningName));
		// The ending needs the saved index to be strictly past the last level, while the opening
		// only needs the first level reached.
		this.Btn_Ending.gameObject.SetActive(levelIndex > this.m_Config.Levels[this.m_Config.Levels.Length - 1].Index);
		this.Im_Ending.enabled = (!this.Btn_Ending.gameObject.activeSelf);
		this.Im_Ending.gameObject.SetActive(!string.IsNullOrEmpty(this.m_Config.Levels[this.m_Config.Levels.Length - 1].AnimeEndingName));
		for (int i = 0; i < this.m_Config.Levels.Length; i++)
		{
			PartLevelPoint partLevelPoint = UnityEngine.Object.Instantiate<PartLevelPoint>(this.Obj_LevelPoint, this.RootPoint);
			partLevelPoint.Init(this.m_Config.Levels[i], levelIndex);
			// The first point's connecting line is hidden whenever the opening marker is not
			// shown.
			if (!this.Im_Opening.gameObject.activeSelf && i == 0)
			{
				partLevelPoint.Im_Line.gameObject.SetActive(false);
			}
			if (this.m_Config.Levels[i].PopWinType == ELevelPopWin.BonusLevel)
			{
				this.BonusLevelUnlockIndex = this.m_Config.Levels[i].Index;
			}
		}
		// Keeps the ending marker after all the newly spawned points in sibling order.
		this.Im_Ending.transform.SetAsLastSibling();
		base.StartCoroutine(this.ReSort());
	}

	/// <summary>
	/// Waits for the end of the frame so the HorizontalLayoutGroup has positioned the children,
	/// then turns the group off to freeze those positions and reverses sibling order. Moving each
	/// child to first in the original order turns A,B,C into C,B,A, so the draw order flips while
	/// positions stay put.
	/// </summary>
	private IEnumerator ReSort()
	{
		yield return new WaitForEndOfFrame();
		this.RootPoint.GetComponent<HorizontalLayoutGroup>().enabled = false;
		List<Transform> child = new List<Transform>();
		for (int i = 0; i < this.RootPoint.childCount; i++)
		{
			child.Add(this.RootPoint.GetChild(i));
		}
		child.ForEach(delegate(Transform x)
		{
			x.SetAsFirstSibling();
		});
		yield break;
	}

	public void ButtonEvent_Opening()
	{
		if (!this.Btn_Opening.gameObject.activeSelf)
		{
			return;
		}
		CutSceneManager.PlayCutScenes(this.m_Config.Levels[0].AnimeOpeningName, delegate
		{
			UIManager.Instance.ReturnMainMenu(delegate
			{
				UIManager.Instance.OpenWindow<UILevel>(EUIName.Level, null);
			});
		});
		Common.PlaySoundEffect("Common:button");
		TUtility.Vibrate(1);
	}

	public void ButtonEvent_Ending()
	{
		if (!this.Btn_Ending.gameObject.activeSelf)
		{
			return;
		}
		CutSceneManager.PlayCutScenes(this.m_Config.Levels[this.m_Config.Levels.Length - 1].AnimeEndingName, delegate
		{
			UIManager.Instance.ReturnMainMenu(delegate
			{
				UIManager.Instance.OpenWindow<UILevel>(EUIName.Level, null);
			});
		});
		Common.PlaySoundEffect("Common:button");
		TUtility.Vibrate(1);
	}
}
