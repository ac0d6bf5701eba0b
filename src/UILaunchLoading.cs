/*
 * Launch screen that fills a slider over three seconds, then waits for GDPR handling before
 * choosing the first screen.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class UILaunchLoading : UIWindowBase
{
	public UnityEngine.UI.Slider m_Slider;

	private IEnumerator Start()
	{
		m_Slider.value = 0;
		float duration = 0;

		yield return new WaitUntil(() =>
		{
			duration += Time.deltaTime;
			m_Slider.value = Mathf.Lerp(0, 1, duration / 3);
			// Finishes only when at least 3 seconds have passed and RenveVanHelper reports it is
			// initialized, whichever comes later.
			return duration >= 3 && RenveVanHelper.IsInited;
		});

		yield return UIManager.Instance.GDPRWaitOpen(() =>
		{
			DoCloseEvent();
		});
	}

	public override void Close()
	{
		base.Close();
	}

	void DoCloseEvent()
	{
		if (CutSceneManager.GetCutScenesPlayed(CutSceneManager.ECutScenesType.Opening)) //开场动画播过就不播了
		{
			if (!UIMuseumTourist.ShowTourist(UIMuseumTourist.EOpenType.Login))
			{
				UIManager.Instance.ReturnMainMenu();
			}
		}
		else
		{
			// The first launch plays the opening cutscene, marks it played, and then starts a
			// level straight away.
			CutSceneManager.PlayCutScenes(GameSetting.CutSceneOpening, () =>
			{
				CutSceneManager.SetCutScenesPlayed(CutSceneManager.ECutScenesType.Opening);

				UIGamePlay.LevelStartType = EMTLevelStartType.MainMenuStart;
				UIManager.Instance.OpenWindow<UIPreloading>(EUIName.Preloading, win =>
				{
					win.OpenLevel(null);
				});
			});
		}
	}
}
