/*
 * Consent window for analytics and ads that pauses the game and hides banner ads while open. Open
 * loads the saved choices into _bAllowAnalytics and _bAllowAds, and the pages and switches edit
 * those fields. CloseTrue then saves them, reports the result, and restores banners and time
 * scale. Pages 0 and 1 accept everything at once, page 2 holds the two toggles, and page 3 appears
 * when one of them is left off.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIGDPR : UIWindowBase
{
	public GameObject Background;

	public GameObject[] Root_Page;
	public GameObject[] Btn_Switch_Analytics;
	public GameObject[] Btn_Switch_Ads;

	public Toggle Toggle_Analytics;
	public Toggle Toggle_Ads;

	public GameObject[] URL_ios;
	public GameObject[] URL_google;

	private bool _bAllowAnalytics = false;
	private bool _bAllowAds = false;

	int m_StartPage = 0;

	public void Open(int page)
	{
		// Time scale stays at zero until CloseTrue sets it back to 1.
		Time.timeScale = 0;
		m_StartPage = page;
		_bAllowAnalytics = GameData.GetGDPR_Analytics();
		_bAllowAds = GameData.GetGDPR_ADS();
		if (GameManager.Instance != null)
		{
			GameManager.Instance.HideBannerAds();
		}
		if (CommonSceneManager.Instance != null)
		{
			CommonSceneManager.Instance.HideBannerAds();
		}

		foreach (GameObject item in URL_ios)
		{
			item.SetActive(false);
		}
		foreach (GameObject item in URL_google)
		{
			item.SetActive(true);
		}

		Background.SetActive(true);
		ShowPage(m_StartPage);
	}

	/// <summary>
	/// Reports the pending choice as one code in which ads count 2 and analytics 1: ads on with
	/// analytics off sends 2, and both on sends 3.
	/// </summary>
	void TrackGDPR()
	{
		if (!_bAllowAds && !_bAllowAnalytics)
		{
			RenveVanHelper.Track("gdpr", 0);
		}
		else if (!_bAllowAds && _bAllowAnalytics)
		{
			RenveVanHelper.Track("gdpr", 1);
		}
		else if (_bAllowAds && !_bAllowAnalytics)
		{
			RenveVanHelper.Track("gdpr", 2);
		}
		else if (_bAllowAds && _bAllowAnalytics)
		{
			RenveVanHelper.Track("gdpr", 3);
		}
	}
	/// <summary>
	/// Left empty, so the window can only leave through CloseTrue, which saves the choices first.
	/// </summary>
	public override void Close()
	{
	}
	private void CloseTrue()
	{
		bool originAnalyticsAgree = GameData.GetGDPR_Analytics(); //原本的设置

		// Reporting happens only while analytics is allowed. An existing consent sends the choice
		// before saving, so turning analytics off is still reported once. A new consent sends it
		// after saving.
		if (originAnalyticsAgree)
		{
			TrackGDPR();
		}

		GameData.SetGDPR_ADS(_bAllowAds);
		GameData.SetGDPR_Analytics(_bAllowAnalytics);

		if (!originAnalyticsAgree && _bAllowAnalytics)
		{
			TrackGDPR();
		}

		GameData.InitGDPRState();

		if (GameManager.Instance != null)
		{
			GameManager.Instance.ShowBannerAds();
		}
		if (CommonSceneManager.Instance != null)
		{
			CommonSceneManager.Instance.ShowBannerAds();
		}

		Time.timeScale = 1;
		base.Close();
	}

	void ShowPage(int index)
	{
		for (int i = 0; i < Root_Page.Length; i++)
		{
			Root_Page[i].SetActive(i == index);
		}

		// Opening the toggle page copies the fields into the toggles and calls the handlers
		// directly, so the switch graphics match.
		if (index == 2)
		{
			Toggle_Analytics.isOn = _bAllowAnalytics;
			Toggle_Ads.isOn = _bAllowAds;
			OnToggle_Analytics(Toggle_Analytics.isOn);
			OnToggle_Ads(Toggle_Ads.isOn);
		}

	}

	public void ButtonEvent_Accept(int page)
	{
		switch (page)
		{
			case 0:
				OnToggle_Analytics(true);
				OnToggle_Ads(true);
				CloseTrue();
				break;
			case 1:
				OnToggle_Analytics(true);
				OnToggle_Ads(true);
				CloseTrue();
				break;
			case 2:
				// Leaving either option off goes to page 3 first instead of closing.
				if (!Toggle_Analytics.isOn || !Toggle_Ads.isOn)
				{
					ShowPage(3);
				}
				else
				{
					CloseTrue();
				}
				break;
			case 3:
				ShowPage(2);
				break;
		}
	}

	public void ButtonEvent_Next(int page)
	{
		switch (page)
		{
			case 0:
				ShowPage(1);
				break;
			case 1:
				ShowPage(2);
				break;
			case 2:
				ShowPage(1);
				break;
			case 3:
				CloseTrue();
				break;
		}
	}

	public void OnToggle_Analytics(bool on)
	{
		// Element 0 is the off graphic and element 1 the on graphic.
		Btn_Switch_Analytics[0].SetActive(!on);
		Btn_Switch_Analytics[1].SetActive(on);
		_bAllowAnalytics = on;
	}

	public void OnToggle_Ads(bool on)
	{
		Btn_Switch_Ads[0].SetActive(!on);
		Btn_Switch_Ads[1].SetActive(on);
		_bAllowAds = on;
	}

	public void ButtonEvent_URL(Text text)
	{
		Application.OpenURL(text.text);
	}


	private void OnApplicationFocus(bool focus)
	{
		// As in CloseTrue, nothing is tracked while the saved consent has analytics off.
		if (!focus && GameData.GetGDPR_Analytics())
		{
			RenveVanHelper.Track("gdpr", 4);
		}
	}
}
