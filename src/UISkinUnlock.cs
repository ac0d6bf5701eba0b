/*
 * Offers one skin for a rewarded video, and Open must run first to store the config and show its
 * icon. A successful video grants and equips the skin and hands this window's close hook on to the
 * award window. No Thanks shows an interstitial and closes.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class UISkinUnlock : UIWindowBase
{
    public Image Im_Icon;
    private SkinConfig m_Config;

    public override void Close()
    {
        base.Close();
    }

    public void Open(SkinConfig config)
    {
        UIManager.CancleCrossAds();
        m_Config = config;
        Im_Icon.sprite = Resources.Load<Sprite>(m_Config.Icon);
        Im_Icon.SetNativeSize();
    }

    public void ButtonEvent_VideoGet()
    {
        Common.PlaySoundEffect("Common:button");
        TUtility.Vibrate();
        AdsManager.ShowRewardAds(AdsManager.ERewardVideoType.SkinUnlock,null, (bool success) =>
        {
            if (success)
            {
                SkinManager.Instance.AddSkin(m_Config.Key);
                SkinManager.Instance.SetUseSkin(m_Config.Key);
                RenveVanHelper.Track("getSkin", m_Config.Key, 2);
                // The hook is taken and cleared before Close, so it is not fired here but passed
                // to the award window, which also brings the cross ads back when it closes.
                System.Action onClose = OnCloseOpen;
                OnCloseOpen = null;
                Close();
                UIManager.Instance.OpenWindow<UINewAward>(EUIName.NewAward, (win) =>
                {
                    win.OnCloseOpen = onClose;
                    win.OnCloseOpen += () =>
                    {
                        UIManager.ShowCrossAds();
                    };
                    win.Open(Im_Icon.sprite);
                });
            }
        });
    }

    public void ButtonEvent_NoThanks()
    {
        Common.PlaySoundEffect("Common:button");
        TUtility.Vibrate();
        UIManager.ShowCrossAds();
        AdsManager.ShowInsertAds(AdsManager.EInserType.OverNewSkinNoThanks);
        Close();
    }
}
