/*
 * Level select list that builds one item per chapter, each followed by its bonus level item when
 * it has one. It then scrolls to the chapter that holds the saved level index.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class UILevel : UIWindowBase
{
	public PartLevelChapter Obj_Item;
	public PartLevelBonus Obj_BonusLevel;
	public UnityEngine.UI.ScrollRect m_Scroll;

	private void Start()
	{
		int levelIndex = GameData.GetLevelIndex();
		int selectIndex = 0;

		int bonusLevelOffset = 0; //Bonus关卡数量，用于计算排位

		//Normal Levels
		for (int i = 0; i < LevelSetting.Instance.Chapters.Length; i++)
		{
			LevelChapterConfig config = LevelSetting.Instance.Chapters[i];

			PartLevelChapter chapter = Instantiate(Obj_Item, m_Scroll.content);
			chapter.Init(i, config);

			if (levelIndex >= config.Levels[0].Index && levelIndex <= config.Levels[config.Levels.Length - 1].Index)
			{
				// The bonus items before this chapter are added so the value matches its child
				// index; a level in chapter 2 that follows two bonus items gives 4.
				selectIndex = i + bonusLevelOffset;
			}

			// The chapter's bonus level follows it, open once its entry level is passed.
			if (config.BonusLevel != null)
			{
				PartLevelBonus bonus = Instantiate(Obj_BonusLevel, m_Scroll.content);
				bonus.Init(config.BonusLevel, levelIndex > chapter.BonusLevelUnlockIndex);
				bonusLevelOffset++;
			}
		}


		StartCoroutine(MoveToSelect(selectIndex));
	}

	public override void Close()
	{
		base.Close();
	}

	public void ButtonEvent_Close()
	{
		Close();
		UIManager.Instance.OpenWindow<UIMainMenu>(EUIName.MainMenu);
		Common.PlaySoundEffect("Common:button");
		TUtility.Vibrate();
	}

	IEnumerator MoveToSelect(int index)
	{
		// Waiting a frame lets the layout group size the content before heights are read.
		yield return new WaitForEndOfFrame(); ;

		float spacing = m_Scroll.content.GetComponent<VerticalLayoutGroup>().spacing;

		float itemRectHeight = 0;

		float scollHeigh = m_Scroll.GetComponent<RectTransform>().rect.height - itemRectHeight - spacing;

		// Since itemRectHeight is 0, this equals content height minus viewport height, which is
		// the scrollable distance.
		float contentHeigh = m_Scroll.content.rect.height - itemRectHeight - spacing - scollHeigh;
		float preHeigh = 0;

		for (int i = 0; i < index; i++)
		{
			preHeigh += m_Scroll.content.GetChild(i).GetComponent<RectTransform>().rect.height + spacing;
		}

		// A value of 1 is the top; an offset of 250 in a scrollable range of 1000 gives 0.75.
		float endValue = Mathf.Clamp01(1 - preHeigh / contentHeigh);
		float startValue = m_Scroll.verticalNormalizedPosition;
		float duration = 0.5f;

		yield return new WaitWhile(() =>
		{
			// Unscaled time keeps the scroll moving while time scale is 0, and Lerp clamps so the
			// last frame lands on endValue.
			duration -= Time.unscaledDeltaTime;

			m_Scroll.verticalNormalizedPosition = Mathf.Lerp(endValue, startValue, duration / 0.5f);

			return duration > 0;
		});
	}
}
