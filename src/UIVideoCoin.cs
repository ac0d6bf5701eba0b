/*
 * Coin reward window that creates the player info item and, after a successful rewarded video,
 * calls GameData.SetCoin with the claim button's position. The window stays open, and a failed
 * video gives nothing.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIVideoCoin : UIWindowBase
{
    //并领取按钮
    public Button Btn_Claim;

    private void Start()
    {
        UIManager.CreatPlayerInfoItem(transform);
    }

    public override void Close()
    {
        base.Close();
    }

    public void ButtonEvent_Close()
    {
        Common.PlaySoundEffect("Common:button");
        TUtility.Vibrate();
        Close();
    }

    public void ButtonEvent_Claim()
    {
        Common.PlaySoundEffect("Common:button");
        TUtility.Vibrate();
        AdsManager.ShowRewardAds(AdsManager.ERewardVideoType.VideoCoin, null, (bool success)=>
        {
            if (success)
            {
                //增加200金币
                GameData.SetCoin(200, Btn_Claim.transform.position);
            }
        });
    }
}
