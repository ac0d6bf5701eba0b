/*
 * Keeps Cur_Coin in step with the stored coin total: on enable it reads GameData's value, then it
 * receives each OnCoinUpdate until disabled.
 */
using UnityEngine;
using System;
using YJ;
using Random = UnityEngine.Random;


public class PlayerInfoItem : MonoBehaviour
{
    public Transform Root_CoinAnime;
    public PlayerInfoCurrency Cur_Coin;

    EIAPSource IAPSource;
    Action OnCloseShopOpen;
    Action OnClickCoin;

    int m_oldLv = 0;
    int m_oldExp;

    public float Duration_AddExp = 2;

    public void Init(EIAPSource source,Action clickCoin, Action closeShopOpen, bool click = false)
    {
        IAPSource = source;
        OnClickCoin = clickCoin;
        OnCloseShopOpen = closeShopOpen;
    }
   
    public void InitInfo()
    {
        Cur_Coin.Init(GameData.GetCoin());
    }

    private void OnEnable()
    {
        // The handler misses changes made while disabled, so the value is reread before
        // subscribing.
        InitInfo();
        GameData.OnCoinUpdate += Cur_Coin.UpdateNum;
    }

    private void OnDisable()
    {
        GameData.OnCoinUpdate -= Cur_Coin.UpdateNum;
    }

    public void ButtonEvent_CoinAdd()
    {
        // Opens the video-coin window after a sound and a vibration that honours the setting.
        Common.PlaySoundEffect("Common:button");
        TUtility.Vibrate();
        UIManager.Instance.OpenWindow<UIVideoCoin>(EUIName.VideoCoin);
    }
}
