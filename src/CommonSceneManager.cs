/*
 * Owns banner display for its scene. ShowBannerAds calls the base OnBannerShow every 2 seconds
 * while the flag is set, and HideBannerAds clears the flag and hides the banner at once.
 */
using UnityEngine;
using UnityEngine.UI;

public class CommonSceneManager : PBase {

	public static CommonSceneManager Instance { get; private set; }

	bool b_ShowBanner = true;

	protected override void SuperStart() {
		base.SuperStart();
		Instance = this;
	}

	protected override void SuperDestroy() {
		base.SuperDestroy();
		HideAds();
	}

	public void ShowBannerAds() {
		b_ShowBanner = true;
		InvokeRepeating("OnBannerShow", 0, 2);
	}

	public void HideBannerAds() {
		b_ShowBanner = false;
		WJUtils.HideAds();
	}

	protected void OnBannerShow() {
		if (!b_ShowBanner) {
			return;
		}
		base.OnBannerShow();
	}
}
