/*
 * Offers a random unowned normal exhibit for a reward video, then hands the award to UINewAward
 * and the museum. Start closes the window at once if no exhibit is unlocked below the current
 * level and unowned.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class UIMuseumRandom : UIWindowBase
{

    public Image Im_Icon;
    public Text Label_Price;

    private MuseumConfig m_Config;

    void Start()
    {
        // Cross ads stay hidden while this window is up; the no-thanks path shows them again.
        UIManager.CancleCrossAds();

        List<MuseumConfig> list = new List<MuseumConfig>();

        foreach (var item in MuseumSetting.Instance.NormalConfigs)
        {
            if (item.UnlockLevel.Index < GameData.GetLevelIndex() && !MuseumDataManager.Instance.CheckOwn(item.Key))
            {
                list.Add(item);
            }
        }

        if (list.Count <= 0)
        {
            Close();
            return;
        }

        m_Config = list[Random.Range(0, list.Count)];

        Im_Icon.sprite = Resources.Load<Sprite>(m_Config.Icon);
        Label_Price.text = "" + m_Config.Price;
    }

    public override void Close()
    {
        base.Close();
    }

    public void ButtonEvent_VideoGet()
    {
        Common.PlaySoundEffect("Common:button");
        TUtility.Vibrate(1);

        AdsManager.ShowRewardAds(AdsManager.ERewardVideoType.MuseumRandomItem, null, (bool success) =>
        {
            if (success)
            {
                RenveVanHelper.Track("getUpgradeitem", m_Config.Key, 3);

                MuseumDataManager.Instance.AddItem(m_Config.Key);

                // OnCloseOpen is taken and cleared before Close, so it does not run when this
                // window closes and is passed on to UINewAward instead.
                System.Action onClose = OnCloseOpen;

                OnCloseOpen = null;

                Close();

                // The award is shown with the level after the current one.
                LevelConfig levelConfig = LevelSetting.Instance.GetLevelByIndex(GameManager.CurrentLevel.Index + 1);

                UIManager.Instance.OpenWindow<UINewAward>(EUIName.NewAward, delegate (UINewAward win) {
                    win.OnCloseOpen = onClose;
                    // The museum award scene runs after the chained close action.
                    win.OnCloseOpen += () =>
                    {
                        UIGameOver.GoMuseumShowAward(false, m_Config, levelConfig);
                    };
                    win.Open(Im_Icon.sprite, false);
                });
            }
        });
    }

    public void ButtonEvent_NoThanks()
    {
        Common.PlaySoundEffect("Common:button");
        TUtility.Vibrate(1);

        UIManager.ShowCrossAds();

        AdsManager.ShowInsertAds(AdsManager.EInserType.OverNewMuseumRandomNoThanks);
        Close();
    }
}
