/*
 * In-level HUD that shows the level title and sub-level dots. While open it listens to GameManager
 * events and turns their outcomes into progress saves, tracking and the next window. Start
 * subscribes the handlers and Close removes them, so every path out must go through Close.
 * LevelStartType is a static hand-off: callers set it before loading a level through UIPreloading,
 * and Start reads it, reports it, then resets it to None. Replay, hint and skip each reload or
 * leave the level; the hint path reloads it in a masked replay mode with a progress fill.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class UIGamePlay : UIWindowBase
{
	public static UIGamePlay Instance { get; private set; }

	public static EMTLevelStartType LevelStartType = EMTLevelStartType.None;
	public GameObject Mask;
	public GameObject[] LevelPoint;
	public Text Label_LevelNum;
	public Button Btn_Replay;
	public Button Btn_Hint;
	public Button Btn_Skip;
	public Image Im_HintFill;
	private float hintFillTime;
	private float hintFillLerpT;

	private GameObject m_HintHand;

	private bool IsBonusLevel;

	private void Start()
	{
		// Level indices from 1000 up mark bonus levels, which get a fixed title and no banner.
		IsBonusLevel = GameManager.CurrentLevel.Index >= 1000;
		if (IsBonusLevel)
		{
			Label_LevelNum.text = LocalizationSetting.Instance.GetString("2032");
			GameManager.Instance.HideBannerAds();
		}
		else
		{
			Label_LevelNum.text = string.Format(LocalizationSetting.Instance.GetString("2006"), GameManager.CurrentLevel.Index + 1);
		}
		for (int i = 0; i < LevelPoint.Length; i++)
		{
			// Only the first MaxLevelIndex dots are shown, and child 0 of a dot marks the current
			// sub-level.
			if (i < GameManager.Instance.MaxLevelIndex)
			{
				LevelPoint[i].gameObject.SetActive(true);
				LevelPoint[i].transform.GetChild(0).gameObject.SetActive(i == GameManager.Instance.NowLevelIndex);
			}
			else
			{
				LevelPoint[i].gameObject.SetActive(false);
			}
		}
		Btn_Hint.gameObject.SetActive(true);
		Btn_Skip.gameObject.SetActive(false);

		Btn_Hint.gameObject.SetActive(GameManager.Instance.m_PlugHintStep != null && GameManager.Instance.m_PlugHintStep.Length > 0);
		Im_HintFill.transform.parent.gameObject.SetActive(false);

		GameManager.Instance.OnGameOver += OnGameOver;
		GameManager.Instance.OnGameStart += OnGameStart;
		GameManager.Instance.OnLevelFinish += OnLevelFinish;
		GameManager.Instance.OnPlugMove += OnPlugMove;
		GameManager.Instance.OnHintStart += OnHintStart;
		GameManager.Instance.OnHintOver += OnHintOver;
		Btn_Replay.gameObject.SetActive(false);

		// Called before LevelStartType is reset below, because OnGameStart needs it to detect a
		// hint replay.
		OnGameStart();

		RenveVanHelper.Track("levelStart", (int)LevelStartType, SkinManager.Instance.UseSkin);
		LevelStartType = EMTLevelStartType.None;
		UIManager.Instance.CheckShowGDPRWarning();
	}

	public override void Close()
	{
		base.Close();
		GameManager.Instance.OnGameOver -= OnGameOver;
		GameManager.Instance.OnGameStart -= OnGameStart;
		GameManager.Instance.OnLevelFinish -= OnLevelFinish;
		GameManager.Instance.OnPlugMove -= OnPlugMove;
		GameManager.Instance.OnHintStart -= OnHintStart;
		GameManager.Instance.OnHintOver -= OnHintOver;
		UIManager.Instance.CheckShowGDPRWarning();
	}

	private void Update()
	{
		// Mathf.Lerp clamps, so the fill reaches 1 when hintFillLerpT equals hintFillTime and
		// stays full after that.
		if (hintFillTime > 0)
		{
			hintFillLerpT += Time.deltaTime;
			Im_HintFill.fillAmount = Mathf.Lerp(0, 1, hintFillLerpT / hintFillTime);
		}
		else
		{
			Im_HintFill.fillAmount = 0;
		}


		if (m_HintHand != null)
		{
			// The hint hand is removed once the last hint step is gone or unlocked.
			if (GameManager.Instance.m_PlugHintStep[GameManager.Instance.m_PlugHintStep.Length - 1] == null ||
				GameManager.Instance.m_PlugHintStep[GameManager.Instance.m_PlugHintStep.Length - 1].IsUnlock)
			{
				Destroy(m_HintHand);
			}
		}
	}

	private void OnGameStart()
	{
		if (LevelStartType == EMTLevelStartType.GamePlayHintReplay || LevelStartType == EMTLevelStartType.GameOverHintReplay)
		{
			Mask.SetActive(true);
			Btn_Hint.gameObject.SetActive(false);
			Btn_Skip.gameObject.SetActive(false);
			Im_HintFill.transform.parent.gameObject.SetActive(true);
			hintFillTime = 0;
			Im_HintFill.fillAmount = 0;
		}
		else
		{
			Mask.SetActive(false);
		}
	}

	private void OnLevelFinish()
	{
		Mask.SetActive(true);
		Btn_Hint.gameObject.SetActive(false);
		Btn_Skip.gameObject.SetActive(false);
		// Scale zero hides the replay button without deactivating it.
		Btn_Replay.transform.localScale = Vector3.zero;
	}

	private void OnHintStart()
	{
		// Sums each step's delay plus 0.5 seconds, leaving out the last step. Delays of 1 and 1.5
		// before it give 3.5 seconds, so the fill is half full after 1.75 seconds.
		for (int i = 0; i < GameManager.Instance.m_PlugHintStep.Length - 1; i++)
		{
			hintFillTime += GameManager.Instance.m_PlugHintStep[i].HintDelayTime + 0.5F;
		}
	}

	private void OnHintOver()
	{
		PlugUnitBase HintPlug = GameManager.Instance.m_PlugHintStep[GameManager.Instance.m_PlugHintStep.Length - 1];
		// The hand is placed at the collider center of the last hint step, the step whose unlock
		// removes it in Update.
		m_HintHand = GameObject.Instantiate<GameObject>(Resources.Load<GameObject>("ObjectItem/HintHand"));
		m_HintHand.transform.position = HintPlug.GetComponentInChildren<BoxCollider2D>().bounds.center;

		Mask.SetActive(false);
	}

	private void OnGameOver(bool isWin)
	{
		// Progress is saved only for a won normal level whose last sub-level was played, and bonus
		// levels are recorded as played whether won or lost. updateLevelIndex is true when this
		// level was the furthest reached, and it is passed on to the game-over window.
		bool updateLevelIndex = false;
		//胜利
		if (!IsBonusLevel && isWin && GameManager.Instance.NowLevelIndex >= GameManager.Instance.LevelTotalCount - 1)
		{
			//监测最高关卡数量
			updateLevelIndex = GameManager.CurrentLevel.Index >= GameData.GetLevelIndex();
			LevelDataManager.Instance.SetLevelClear(GameManager.CurrentLevel.Index);

			//最后一关时重刷
			if (GameManager.CurrentLevel.Index >= LevelSetting.Instance.Levels.Count - 1)
			{
				// After the last configured level, the saved index becomes Levels.Count, one past
				// the end, and last play restarts at 0. With 50 levels, clearing index 49 saves
				// 50.
				GameData.SetLevelIndex(LevelSetting.Instance.Levels.Count);
				GameData.SetLevelLastPlay(0);
			}
			else
			{
				GameData.SetLevelIndex(LevelSetting.Instance.GetLevelByIndex(GameManager.CurrentLevel.Index + 1).Index);
				GameData.SetLevelLastPlay(GameManager.CurrentLevel.Index + 1);
			}
		}
		else if(IsBonusLevel)
		{
			LevelDataManager.Instance.AddBonusLevelPlayed(GameManager.CurrentLevel.name);
		}

		UIManager.Instance.CloseAllWindow();
		UIManager.Instance.OpenWindow<UIGameOver>(EUIName.GameOver, win =>
		{
			win.Open(isWin, updateLevelIndex);
		});
	}

	private void OnPlugMove()
	{
		Btn_Replay.gameObject.SetActive(true);
	}

	public void ButtonEvent_Pause()
	{
		UIManager.Instance.OpenWindow<UIGamePause>(EUIName.GamePause);
		Common.PlaySoundEffect("Common:button");
		TUtility.Vibrate();

	}

	public void ButtonEvent_Replay()
	{
		Common.PlaySoundEffect("Common:button");
		TUtility.Vibrate();

		// Set before opening UIPreloading so the reloaded HUD reports a replay start.
		LevelStartType = EMTLevelStartType.GamePlayReplay;
		UIManager.Instance.OpenWindow<UIPreloading>(EUIName.Preloading, win =>
		{
			win.OpenLevel(GameManager.CurrentLevel);
		});

		RenveVanHelper.Track("levelEnd", GameManager.Instance.GameTime, (int)EMTLevelEndType.Replay, GameManager.Instance.GetPlugSequence(), GameManager.Instance.IsNowLevelHint ? 1 : 0);

		AdsManager.ShowInsertAds(AdsManager.EInserType.LevelReplay);
	}

	public void ButtonEvent_Hint()
	{
		if (GameSetting.GM_HintNoVideo)
		{
			ShowHint();
		}
		else
		{
			// ShowHint runs only if the reward video reports success; GM_HintNoVideo skips the
			// video.
			AdsManager.ShowRewardAds(AdsManager.ERewardVideoType.LevelHint, null, success =>
			{
				if (success)
				{
					ShowHint();
				}
			});
		}

		Common.PlaySoundEffect("Common:button");
		TUtility.Vibrate();
	}

	private void ShowHint()
	{
		RenveVanHelper.Track("levelEnd", GameManager.Instance.GameTime, (int)EMTLevelEndType.Hint, GameManager.Instance.GetPlugSequence(), GameManager.Instance.IsNowLevelHint ? 1 : 0);

		LevelStartType = EMTLevelStartType.GamePlayHintReplay;
		// With GamePlayHintReplay set, the reloaded HUD starts masked with the hint fill shown.
		GameManager.IsShowHint = true;
		UIManager.Instance.OpenWindow<UIPreloading>(EUIName.Preloading, win =>
		{
			win.OpenLevel(GameManager.CurrentLevel);
		});
	}

	public void ButtonEvent_Skip()
	{
		AdsManager.ShowRewardAds(AdsManager.ERewardVideoType.GamePlaySkip, null, success =>
		{
			if (success)
			{
				RenveVanHelper.Track("levelEnd", GameManager.Instance.GameTime, (int)EMTLevelEndType.Skip, GameManager.Instance.GetPlugSequence(), GameManager.Instance.IsNowLevelHint ? 1 : 0);

				// The skip is tracked before UIGameOver.SkipLevel moves on.
				UIGameOver.SkipLevel();
			}
		});

		Common.PlaySoundEffect("Common:button");
		TUtility.Vibrate();
	}
}
