/*
 * Shows one level point with its 1-based number, marks the current level and locks levels beyond
 * it; clicking an unlocked point opens the preloading window for that level.
 */
using System;
using UI.Localization;
using UnityEngine;
using UnityEngine.UI;

public class PartLevelPoint : MonoBehaviour
{
	public Image Im_Red;
	public Image Im_Lock;
	public Image Im_Button;
	public Image Im_Line;
	public Text Label_Num;
	public LevelConfig m_Config;

	public void Init(LevelConfig config, int nowLevelIndex)
	{
		this.m_Config = config;
		this.Label_Num.text = string.Empty + (this.m_Config.Index + 1);
		this.Im_Red.gameObject.SetActive(this.m_Config.Index == nowLevelIndex);
		this.Im_Lock.gameObject.SetActive(this.m_Config.Index > nowLevelIndex);
		this.Label_Num.gameObject.SetActive(!this.Im_Lock.gameObject.activeSelf);
	}

	public void ButtonEvent_Click()
	{
		if (this.Im_Lock.gameObject.activeSelf)
		{
			// Locked points only show a tip, with no sound or vibration.
			UIManager.Instance.CreatFloatingTips(LocalizationSetting.Instance.GetString("2016"), null, default(Vector3?), 1f);
			return;
		}
		// Set before the window opens so the started level counts as chosen from level select.
		UIGamePlay.LevelStartType = EMTLevelStartType.LevelSelect;
		UIManager.Instance.OpenWindow<UIPreloading>(EUIName.Preloading, delegate(UIPreloading win)
		{
			win.OpenLevel(this.m_Config);
		});
		Common.PlaySoundEffect("Common:button");
		TUtility.Vibrate(1);
	}
}
