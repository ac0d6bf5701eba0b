/*
 * Skin shop entry that shows a price or video badge for unowned skins and marks the skin in use.
 * On click it selects an owned skin, or acquires it by reward ad or coins and then selects it.
 */
using UI.Localization;
using UnityEngine;
using UnityEngine.UI;

public class PartSkinItem : MonoBehaviour
{
	public GameObject Root_Price;
	public GameObject Root_Video;
	public Image Im_Icon;
	public Image Im_Select;
	public Text Label_Price;
	public SkinConfig m_Config;

	/// <summary>
	/// Selection state lives only in Im_Select's active flag.
	/// </summary>
	public bool IsSelect
	{
		get
		{
			return this.Im_Select.gameObject.activeSelf;
		}
		set
		{
			this.Im_Select.gameObject.SetActive(value);
		}
	}

	public void Init(SkinConfig config)
	{
		this.m_Config = config;
		if (SkinManager.Instance.CheckSkinOwn(this.m_Config.Key))
		{
			this.Root_Price.SetActive(false);
			this.Root_Video.SetActive(false);
		}
		else
		{
			// Unowned skins show exactly one of the two badges, chosen by IsVideoGet.
			this.Root_Price.SetActive(!this.m_Config.IsVideoGet);
			this.Root_Video.SetActive(this.m_Config.IsVideoGet);
			this.Label_Price.text = string.Empty + this.m_Config.Price;
		}
		Debug.Log("skinIcon: " + this.m_Config.Icon + "===" + Resources.Load<Sprite>(this.m_Config.Icon));
		this.Im_Icon.sprite = Resources.Load<Sprite>(this.m_Config.Icon);
		this.Im_Icon.SetNativeSize();
		this.Im_Select.gameObject.SetActive(this.m_Config.Key == SkinManager.Instance.UseSkin);
	}

	public void ButtonEvent_Click()
	{
		Common.PlaySoundEffect("Common:button");
		TUtility.Vibrate(1);
		if (SkinManager.Instance.CheckSkinOwn(this.m_Config.Key))
		{
			UISkin.Instance.SetSkinSelect(this, true);
		}
		else if (this.m_Config.IsVideoGet)
		{
			// The skin is granted only inside the success callback, so a false result leaves it
			// unowned.
			AdsManager.ShowRewardAds(AdsManager.ERewardVideoType.VideoGetSkin, null, delegate(bool success)
			{
				if (success)
				{
					SkinManager.Instance.AddSkin(this.m_Config.Key);
					UISkin.Instance.SetSkinSelect(this, true);
					this.Root_Price.SetActive(false);
					this.Root_Video.SetActive(false);
					RenveVanHelper.Track("getSkin", new object[]
					{
						this.m_Config.Key,
						3
					});
				}
			}, null, null);
		}
		else if (GameData.GetCoin() < this.m_Config.Price)
		{
			UIManager.Instance.CreatFloatingTips(LocalizationSetting.Instance.GetString("1034"), null, default(Vector3?), 1f);
		}
		else
		{
			// The coin path mirrors the ad path but deducts the price first; the Track code is 1
			// here versus 3 for ads.
			GameData.SetCoin(-this.m_Config.Price, default(Vector3?), true);
			SkinManager.Instance.AddSkin(this.m_Config.Key);
			UISkin.Instance.SetSkinSelect(this, true);
			this.Root_Price.SetActive(false);
			this.Root_Video.SetActive(false);
			RenveVanHelper.Track("getSkin", new object[]
			{
				this.m_Config.Key,
				1
			});
		}
	}
}
