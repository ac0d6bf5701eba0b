/*
 * Main menu that repairs saved level progress, shows the level to play, dresses the scene for that
 * level's chapter, and toggles buttons and badges. Start reads GameData, LevelSetting and the skin
 * and museum settings. The buttons close this menu or all windows and open the chosen window,
 * level or scene. Close also cancels the cross ads shown in Start.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class UIMainMenu : UIWindowBase
{
	public static UIMainMenu Instance { get; private set; }

	protected override void Awake()
	{
		base.Awake();
		// Instance is set in Awake, which Unity runs before Start.
		Instance = this;
	}

	[Header("Binding")]
	public Transform Root_PlayerInfo;
	public Button Btn_OppoMore;
	[Space]
	public Text Label_LevelNum;
	public Button Btn_Museum;
	public Button Btn_Debug;
	public Button Btn_Shop;
	public Button Btn_NoAds;
	public GameObject RedPoint_Skin;
	public GameObject RedPoint_Museum;
	private void Start()
	{
		UIManager.CheckIapRestore();


		// A saved level index equal to Levels.Count means every level is cleared, so larger values
		// are cut down to it. A last-play index that is out of range falls back to 0.
		if (GameData.GetLevelIndex() > LevelSetting.Instance.Levels.Count)
		{
			GameData.SetLevelIndex(LevelSetting.Instance.Levels.Count);
		}

		if (GameData.GetLevelLastPlay() >= LevelSetting.Instance.Levels.Count)
		{
			GameData.SetLevelLastPlay(0);
		}

		UIGamePlay.LevelStartType = EMTLevelStartType.None;

		LevelConfig ConfigLevel = null;
		// While levels remain, the next uncleared level is shown and saved as last play; once all
		// are cleared, the last played level is shown instead.
		if (GameData.GetLevelIndex() < LevelSetting.Instance.Levels.Count)
		{
			ConfigLevel = LevelSetting.Instance.GetLevelByIndex(GameData.GetLevelIndex());
			GameData.SetLevelLastPlay(ConfigLevel.Index);
		}
		else
		{
			ConfigLevel = LevelSetting.Instance.GetLevelByIndex(GameData.GetLevelLastPlay());
		}

		Label_LevelNum.text = string.Format(LocalizationSetting.Instance.GetString("2006"), ConfigLevel.Index + 1);


		LevelChapterConfig chapter = LevelSetting.Instance.GetLevelChapter(ConfigLevel);
		RawImage rawImage = GameObject.Find("UIBackground").GetComponentInChildren<RawImage>();
		// The background texture and character position come from the chapter of the shown level.
		rawImage.texture = Resources.Load<Texture>("Texture/MainBackground/" + chapter.MainBackground);
		GameObject characterObj = GameObject.Find("Character");
		characterObj.transform.position = chapter.CharacterPosition;
		Btn_Debug.gameObject.SetActive(GameSetting.Test_ShowGMTools);

		// The shop appears only on ChineseAndroid and hides once both NoAds and the bundle are
		// bought.
		if (GameSetting.AppPlatform != PlatformVersion.ChineseAndroid || (GameData.GetNoAds() && GameData.GetBuyBundle()))
		{
			Btn_Shop.gameObject.SetActive(false);
		}
		else
		{
			Btn_Shop.gameObject.SetActive(true);
		}
		Btn_NoAds.gameObject.SetActive(GameSetting.AppPlatform == PlatformVersion.ChineseAndroid && !GameData.GetNoAds());
		Btn_OppoMore.gameObject.SetActive(false);

		UIManager.CreatPlayerInfoItem(Root_PlayerInfo);

		UIManager.ShowCrossAds();

		// The offline warning starts only once the saved level index reaches 2.
		if (GameData.GetLevelIndex() >= 2 && Application.internetReachability == NetworkReachability.NotReachable)
		{
			UIManager.Instance.OpenWindow<UINetWarning>(EUIName.NetWarning);
		}

		// A skin badge shows when any skin bought with coins is not owned and affordable; the
		// first match ends the search.
		foreach (SkinConfig config in SkinSetting.Instance.Skins)
		{
			//检查
			if (!config.IsVideoGet && !SkinManager.Instance.CheckSkinOwn(config.Key) &&
				GameData.GetCoin() >= config.Price)
			{
				RedPoint_Skin.SetActive(true);
				break;
			}
		}

		// A museum item counts once its unlock level is below the saved level index, it is not
		// owned, and coins cover its price. Slot machines are checked first, and normal items only
		// when none matched.
		foreach (MuseumConfig config in MuseumSetting.Instance.SlotMachineConfigs)
		{
			if ((config.UnlockLevel.Index < GameData.GetLevelIndex()) && !MuseumDataManager.Instance.CheckOwn(config.Key) && GameData.GetCoin() >= config.Price)
			{
				RedPoint_Museum.SetActive(true);
				break;
			}
		}

		if (!RedPoint_Museum.activeSelf)
		{
			foreach (MuseumConfig config in MuseumSetting.Instance.NormalConfigs)
			{
				if ((config.UnlockLevel.Index < GameData.GetLevelIndex()) && !MuseumDataManager.Instance.CheckOwn(config.Key) && GameData.GetCoin() >= config.Price)
				{
					RedPoint_Museum.SetActive(true);
					break;
				}
			}
		}
	}

	private void ActivePlayerInfo(bool active)
	{
		Root_PlayerInfo.gameObject.SetActive(active);
	}


	public override void Close()
	{
		base.Close();
		UIManager.CancleCrossAds();
	}

	public void ButtonEvent_Setting()
	{
		UIManager.Instance.CloseAllWindow();
		UIManager.Instance.OpenWindow<UISetting>(EUIName.Setting);
		Common.PlaySoundEffect("Common:button");
		TUtility.Vibrate();
	}

	public void ButtonEvent_StartGame()
	{
		Close();
		// Set so the HUD reports a start from the main menu.
		UIGamePlay.LevelStartType = EMTLevelStartType.MainMenuStart;
		UIManager.Instance.OpenWindow<UIPreloading>(EUIName.Preloading, win =>
		{
			win.OpenLevel(null);
		});

		Common.PlaySoundEffect("Common:button");
		TUtility.Vibrate();
	}

	public void ButtonEvent_Level()
	{
		Close();
		UIManager.Instance.OpenWindow<UILevel>(EUIName.Level);
		Common.PlaySoundEffect("Common:button");
		TUtility.Vibrate();
	}

	public void ButtonEvent_Museum()
	{
		Common.PlaySoundEffect("Common:button");
		TUtility.Vibrate();
		MuseumSceneManager.DebugLoadTime();
		UIManager.Instance.CloseAllWindow();
		UIManager.Instance.OpenWindow<UIPreloading>(EUIName.Preloading);
		// The museum opens by loading its scene directly, with UIPreloading shown over it.
		SceneManager.LoadScene("MuseumScene");
	}

	public void ButtonEvent_Share()
	{
		Common.PlaySoundEffect("Common:button");
		TUtility.Vibrate();
		UIManager.GameShare();
	}
	public void ButtonEvent_GameCenter()
	{
		Common.PlaySoundEffect("Common:button");
		TUtility.Vibrate();
	}
	public void ButtonEvent_NoAds()
	{
		ShopManager.RequestPurchase("NoAds", 1, () =>
		{
			UIManager.Instance.CreatFloatingTips(LocalizationSetting.Instance.GetString("1058"));
		});
		Common.PlaySoundEffect("Common:button");
		TUtility.Vibrate();
	}
	public void ButtonEvent_Shop()
	{
		Close();
		UIManager.Instance.OpenWindow<UIShop>(EUIName.Shop);
		RenveVanHelper.Track("iap", (int)mtShopEnterType.Enter_MainMenu, (int)mtShopType.NoAds);
		Common.PlaySoundEffect("Common:button");
		TUtility.Vibrate();
	}

	public void ButtonEvent_Skin()
	{
		Common.PlaySoundEffect("Common:button");
		TUtility.Vibrate();
		UIManager.Instance.CloseAllWindow();
		UIManager.Instance.OpenWindow<UISkin>(EUIName.Skin);
	}

	public void ButtonEvent_OppoMore()
	{
		Debug.Log("Oppo More Button Clicked.");
		WJUtils.CallAction_Void((int)AN.ShowMoreGameDialog, string.Empty);
		Common.PlaySoundEffect("Common:button");
		TUtility.Vibrate();
	}

	public void ButtonEvent_GM_ClearData()
	{
		// Deletes every PlayerPrefs key and saves at once.
		PlayerPrefs.DeleteAll();
		PlayerPrefs.Save();
	}

	public void ButtonEvent_Debug()
	{
		UIManager.Instance.CloseAllWindow();
		UIManager.Instance.OpenWindow<UITest>(EUIName.Test);
	}
}
