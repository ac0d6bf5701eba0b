/*
 * Shows a five-star rating popup that pays a coin reward once the player appears to have rated the
 * game. The popup scales in only when IsShowRate allows it, wires the rate button to the store
 * page, and shows the close button after a countdown taken from the native config or from
 * REWARD_TIME. Leaving the app stores a timestamp. On return, if the store was opened and at least
 * REWARD_TIME seconds have passed, the reward is paid and a preference keeps the popup from
 * showing again.
 */
using System;
using System.Collections;
using TORVILOR.MODULE.FiveStarsRate;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class FiveStarRate : MonoBehaviour
{
	private const int RewardNum = 300;
	public Image GoldImg;
	public Button close;
	public Button open;
	public Text jiangliNum;
	RewardModel data;
	const string RATE_KEY = "Is_Reviewed_Store";
	const string RATE_TIME_KEY = "FiveStartRewardTime";
	const int REWARD_TIME = 5; 
	/// <summary>
	/// Static, so once the popup is closed it stays hidden for the rest of the session, including
	/// for new instances.
	/// </summary>
	static bool HasClose = false;
	bool isopen;
	const float gapTimeNoDispose = 1.5f;
	void OnEnable()
	{
		jiangliNum.text = RewardNum.ToString();
		transform.localScale = Vector3.zero;
		close.transform.localScale = Vector3.zero;
		StartCoroutine(CheckShow());
	}

	IEnumerator CheckShow()
	{
		if (!IsShowRate())
		{
			Destroy(gameObject);
			yield break;
		}
		yield return transform.DOScale(Vector3.one, 0.3f).WaitForCompletion();
		open.onClick.AddListener(() =>
		{
			if (WJUtils.IsNetworkAvailable())
			{
				if (IsShowRate())
				{
					isopen = true;
					WJUtils.OpenURL("market://details?id=com.example.game",false);
				}
			}
			else
			{
				WJUtils.ShowMessageBox("网络未连接");
			}
		});
		if(data != null)
		{
			yield return new WaitForSeconds(data.buttCloseCountdown);
		}
		else
		{
			yield return new WaitForSeconds(REWARD_TIME);
		}
		close.onClick.AddListener(() =>
		{
			transform.DOScale(0, 0.3f).OnComplete(() =>
				{
					HasClose = true;
					Destroy(gameObject);
				});
		});
		close.transform.DOScale(1, 0.5f);
	}

	bool IsShowRate()
	{
		if (HasClose)
		{
			return false;
		}
 
		if (PlayerPrefs.GetInt(RATE_KEY, 0) == 1)
		{
			return false;
		}  
		// Also refreshes data, which CheckShow reads for the close countdown; any parse failure
		// hides the popup.
		string jsonstr = WJUtils.CallAction_Retstr(148);
		try
        {
			data = JsonUtility.FromJson<RewardModel>(jsonstr);
			return data.ifButtShow;
		}
		catch (System.Exception e)
		{
			return false;
		}
	}
	public void OnApplicationPause(bool pauseStatus)
	{
		if (pauseStatus==false)
		{
			OnWillEnterForeground();
		}
		else
		{
			OnEnterBackground();
		}
	}

	void OnEnterBackground()
	{
		// A timestamp less than gapTimeNoDispose (1.5 s) old is kept, so a quick second pause does
		// not move the start time forward.
		string recordTimeString = PlayerPrefs.GetString(RATE_TIME_KEY, string.Empty);
		DateTime recordTime;
		var ret = DateTime.TryParse(recordTimeString, out recordTime);
		if (ret)
		{
			var timespan = (DateTime.Now - recordTime).TotalSeconds;
			if (timespan <= gapTimeNoDispose)
			{
				return;
			}
			else
			{
				PlayerPrefs.SetString(RATE_TIME_KEY, DateTime.Now.ToString());
				PlayerPrefs.Save();
			}
		}
		else
		{
			PlayerPrefs.SetString(RATE_TIME_KEY, DateTime.Now.ToString());
			PlayerPrefs.Save();
		}

	}

	void OnWillEnterForeground()
	{
		if (!IsShowRate())
		{
			return;
		}
		if (!isopen)
		{
			return;
		}
		string recordTimeString = PlayerPrefs.GetString(RATE_TIME_KEY, string.Empty);
		DateTime recordTime;
		var ret = DateTime.TryParse(recordTimeString, out recordTime);
		if (ret)
		{
			var timespan  = (DateTime.Now - recordTime).TotalSeconds;
			// Example: a stored time 6 s ago pays the reward. A stored time 3 s ago shows the
			// failure message and clears isopen. A stored time 1 s ago returns quietly and keeps
			// waiting.
			if (timespan  >= REWARD_TIME)
			{
				isopen = false;
				PlayerPrefs.SetInt(RATE_KEY, 1);
				OnFinishRate();
				Destroy(gameObject);
				Debug.Log("===> Reward 5 star rate");
			}
			else
			{
				if(timespan <= gapTimeNoDispose)
				{
					return;
				}
				WJUtils.ShowMessageBox("评论失败，请完成五星好评后领取！");
				isopen = false;
			}

		}
	}

	void OnFinishRate()
	{
		GameData.SetCoin(RewardNum, transform.position, true);
	}

}

#region Model
namespace TORVILOR.MODULE.FiveStarsRate
{
	public class RewardModel
	{
		public bool ifButtShow;
		public int buttCloseCountdown;
	}
}
#endregion
