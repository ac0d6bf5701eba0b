/*
 * Museum exhibit card that shows icon, title and price, and unlocks the exhibit with coins or a
 * reward ad. A null unit turns the card into a stay-tuned placeholder that ignores state updates
 * and clicks. On purchase, GetItem plays a close animation, records the item, removes the card
 * from UIMuseum and schedules the exhibit's display before destroying the card. MoveTo slides
 * cards to new positions.
 */
using DG.Tweening;
using System;
using System.Collections;
using UI.Localization;
using UnityEngine;
using UnityEngine.UI;

public class PartMuseumItem : MonoBehaviour
{
	public Image Im_Icon;
	public Image Im_GrayBG;
	public Image Im_Video;
	public Image Im_Lock;
	public Image Im_StayTuned;
	public Text Label_Title;
	public Text Label_Price;
	public Animation m_Animation;
	public MuseumItemUnit m_Unit;

	public void Init(MuseumItemUnit unit)
	{
		this.m_Unit = unit;
		if (this.m_Unit == null)
		{
			this.Im_StayTuned.gameObject.SetActive(true);
			return;
		}
		// Locked until the saved level index is strictly above the unlock level: with
		// UnlockLevel.Index 4, index 4 stays locked and 5 unlocks.
		this.Im_Lock.gameObject.SetActive(this.m_Unit.m_Config.UnlockLevel.Index >= GameData.GetLevelIndex());
		this.Im_Icon.sprite = Resources.Load<Sprite>(this.m_Unit.m_Config.Icon);
		this.Label_Title.text = this.m_Unit.m_Config.Title;
		this.Label_Price.text = string.Empty + this.m_Unit.m_Config.Price;
		this.UpdateState();
	}

	public void SetVideo()
	{
		this.Im_Video.gameObject.SetActive(true);
	}

	public void UpdateState()
	{
		if (this.Im_StayTuned.gameObject.activeSelf)
		{
			return;
		}
		// Ad-unlock cards always show the gray background; other cards show it only when unlocked
		// but unaffordable.
		if (this.Im_Video.gameObject.activeSelf)
		{
			this.Im_GrayBG.gameObject.SetActive(true);
		}
		else
		{
			this.Im_GrayBG.gameObject.SetActive(!this.Im_Lock.gameObject.activeSelf && GameData.GetCoin() < this.m_Unit.m_Config.Price);
		}
	}

	public void ButtonEvent_Click()
	{
		Common.PlaySoundEffect("Common:button");
		TUtility.Vibrate(1);
		// Clicks are ignored while UIMuseum is still adding items.
		if (this.Im_StayTuned.gameObject.activeSelf || !UIMuseum.Instance.IsAddOver)
		{
			return;
		}
		if (this.Im_Lock.gameObject.activeSelf)
		{
			UIManager.Instance.CreatFloatingTips(string.Format(LocalizationSetting.Instance.GetString("2025"), this.m_Unit.m_Config.UnlockLevel.Index + 1), null, default(Vector3?), 1f);
			return;
		}
		if (this.Im_Video.gameObject.activeSelf)
		{
			AdsManager.ShowRewardAds(AdsManager.ERewardVideoType.MuseumItemUnlcok, null, delegate(bool success)
			{
				if (success)
				{
					this.GetItem(true);
					RenveVanHelper.Track("getUpgradeitem", new object[]
					{
						this.m_Unit.m_Config.Key,
						2
					});
				}
			}, null, null);
		}
		else if (GameData.GetCoin() >= this.m_Unit.m_Config.Price)
		{
			GameData.SetCoin(-this.m_Unit.m_Config.Price, default(Vector3?), true);
			this.GetItem(false);
			// Coins changed, so price states are refreshed through UIMuseum.
			UIMuseum.Instance.UpdateItemPriceState();
			RenveVanHelper.Track("getUpgradeitem", new object[]
			{
				this.m_Unit.m_Config.Key,
				1
			});
		}
		else
		{
			UIManager.Instance.CreatFloatingTips(LocalizationSetting.Instance.GetString("1034"), null, default(Vector3?), 1f);
		}
	}

	private void GetItem(bool resetVideo)
	{
		// Stops any running MoveTo, and disables the button so the card cannot be bought twice
		// during the close animation.
		base.StopAllCoroutines();
		base.GetComponent<Button>().interactable = false;
		this.m_Animation.Play("UIMuseum_Item_Close");
		float length = this.m_Animation.GetClip("UIMuseum_Item_Close").length;
		MuseumDataManager.Instance.AddItem(this.m_Unit.m_Config.Key);
		UIMuseum.Instance.RemoveItem(this);
		if (resetVideo)
		{
			UIMuseum.Instance.ResetVideoItemIndex();
		}
		// The exhibit display starts at 80% of the close clip and the card is destroyed when the
		// clip ends: a 0.5 s clip shows at 0.4 s and destroys at 0.5 s.
		UIMuseum.Instance.AddShow(length * 0.8f, this.m_Unit);
		UnityEngine.Object.Destroy(base.gameObject, length);
		MuseumSceneManager.Instance.UnlockItemMove(LevelSetting.Instance.GetLevelChapter(this.m_Unit.m_Config.UnlockLevel).ChapterIndex);
	}

	public void MoveTo(Vector3 newPos, float speed)
	{
		base.StopAllCoroutines();
		base.StartCoroutine(this._MoveTo(newPos, speed));
	}

	private IEnumerator _MoveTo(Vector3 newPos, float speed)
	{
		// The predicate runs once per frame and moves a deltaTime*speed fraction of the remaining
		// gap (speed 10 at 0.02 s closes 20%). It ends within 1 unit, after which the position
		// snaps exactly.
		yield return new WaitUntil(delegate()
		{
			base.transform.localPosition = Vector3.Lerp(base.transform.localPosition, newPos, Time.deltaTime * speed);
			return Vector3.Distance(base.transform.localPosition, newPos) < 1f;
		});
		base.transform.localPosition = newPos;
		yield break;
	}
}
