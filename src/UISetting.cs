/*
 * Settings window. Start mirrors the saved sound, music and vibration states onto paired on/off
 * buttons and hides the optional sections, and each toggle handler writes the new state and swaps
 * which button of its pair is visible. Closing reopens the main menu through the OnCloseOpen hook
 * added in Start, but the certification and logout handlers clear that hook first so the
 * certification window opens instead. Restore installs a result handler before starting an in-app
 * restore, and the static CheckIapRestore turns a restored product id into its rewards.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class UISetting : UIWindowBase
{
    //狮子
    public GameObject Root_Lion;
    //vivo
    public GameObject Root_Vivo;

    /// <summary>
    /// In each pair, index 0 is the button shown in the off state and index 1 the one shown in the
    /// on state, and the code keeps exactly one of the two active.
    /// </summary>
    public Button[] Btn_Audio;
    public Button[] Btn_BGM;
    public Button[] Btn_Vibrate;
    public Button Btn_Privacy;
    public Button Btn_Restore;
    public Button Btn_Agreement;
    public Button Btn_PrivacyGarveren;
    //实名认证
    public GameObject Root_Certification;
    public Button Btn_Certification;
    public Button Btn_LogOut;
    public Text Label_ButtonCertification;

    private void Start()
    {
        // Reads the mute flags straight from PlayerPrefs, where 1 means muted, so a missing key
        // counts as sound on.
        Btn_Audio[0].gameObject.SetActive(PlayerPrefs.GetInt("isSound2DMuteSoundEffect", 0) == 1);
        Btn_Audio[1].gameObject.SetActive(PlayerPrefs.GetInt("isSound2DMuteSoundEffect", 0) == 0);
        Btn_BGM[0].gameObject.SetActive(PlayerPrefs.GetInt("isSound2DMuteBackground", 0) == 1);
        Btn_BGM[1].gameObject.SetActive(PlayerPrefs.GetInt("isSound2DMuteBackground", 0) == 0);
        Btn_Vibrate[0].gameObject.SetActive(!GameData.GetVibrate());
        Btn_Vibrate[1].gameObject.SetActive(GameData.GetVibrate());
        Btn_Restore.gameObject.SetActive(false);
        //狮子
        Root_Lion.SetActive(false);
        //vivo
        Root_Vivo.SetActive(false);
        Btn_Privacy.gameObject.SetActive(true);
        //实名认证
        Root_Certification.SetActive(false);
        Btn_Agreement.gameObject.SetActive(false);
        Btn_PrivacyGarveren.gameObject.SetActive(false);

        // This is added with += in Start, so the handlers below that set OnCloseOpen to null also
        // drop this reopening of the main menu.
        OnCloseOpen += () =>
        {
            UIManager.Instance.OpenWindow<UIMainMenu>(EUIName.MainMenu);
        };
    }

    public override void Close()
    {
        base.Close();
    }

    public void ButtonEvent_Close()
    {
        Close();
        Common.PlaySoundEffect("Common:button");
        TUtility.Vibrate();
    }

    public void ButtonEvent_Vibrate(bool on)
    {
        GameData.SetVibrate(on);
        Btn_Vibrate[0].gameObject.SetActive(!on);
        Btn_Vibrate[1].gameObject.SetActive(on);
        Common.PlaySoundEffect("Common:button");
        TUtility.Vibrate();
    }

    public void ButtonEvent_Audio(bool on)
    {
        WJSound2D.MuteSoundEffect = !on;
        Btn_Audio[0].gameObject.SetActive(!on);
        Btn_Audio[1].gameObject.SetActive(on);
        Common.PlaySoundEffect("Common:button");
        TUtility.Vibrate();
    }

    public void ButtonEvent_BGM(bool on)
    {
        WJSound2D.MuteBackground = !on;
        Btn_BGM[0].gameObject.SetActive(!on);
        Btn_BGM[1].gameObject.SetActive(on);
        Common.PlaySoundEffect("Common:button");
        TUtility.Vibrate();
    }
    public static void CheckIapRestore(string sku)
    {
        // A product id not listed here grants nothing. The four bundle ids share one set of
        // rewards, which includes the no-ads purchase.
        switch (sku)
        {
            case "st20200616phonoads":
                ShopManager.OnBuyAds();
                break;
            case "st20200924phobundle299"://游戏包推荐 $2.99版本
            case "st20200924phobundle499"://游戏包推荐 $4.99版本
            case "st20201013phoallinonebundle699":
            case "st20201014phoallinonebundle499":
                GameData.SetBuyBundle();
                ShopManager.OnBuyAds();//商品内已包含去广告
                SkinManager.Instance.AddSkin("skin2");
                SkinManager.Instance.AddSkin("skin13");
                SkinManager.Instance.AddSkin("skin17");
                MuseumDataManager.Instance.AddTourist("tourist14");
                MuseumDataManager.Instance.AddTourist("tourist7");
                MuseumDataManager.Instance.AddTourist("tourist1");
                break;
        }
    }

    public void ButtonEvent_Restore()
    {
        // The handler is assigned, not added, so each press replaces the previous one. It must be
        // in place before InAppRestore so restored items reach it, and result codes other than
        // these three are ignored.
        IapManager.restoreFinishDelegate = (string sku, IapManager.IapResult result) =>
        {
            if (result == IapManager.IapResult.Success || result == IapManager.IapResult.RepeatedPurchase || result == IapManager.IapResult.IOSSandboxSuccess)
            {
                Debug.Log("恢复购买成功: " + sku);
                CheckIapRestore(sku);
                UIManager.Instance.CreatFloatingTips(LocalizationSetting.Instance.GetString("1053"));
            }
        };
        IapManager.InAppRestore();
        Common.PlaySoundEffect("Common:button");
        TUtility.Vibrate();
    }

    public void ButtonEvent_Privacy()
    {
        Common.PlaySoundEffect("Common:button");
        TUtility.Vibrate();
        WJUtils.OpenURL("https://www.studio.example/privacy_policy_zh.html", true);
    }

    public void ButtonEvent_Certification()
    {
        Common.PlaySoundEffect("Common:button");
        TUtility.Vibrate();
        // Players who are already verified get a tip, and the window stays open.
        if (AntiAddictSystem.IsAuthentication())
        {
            UIManager.Instance.CreatFloatingTips("已实名认证");
            return;
        }
        // Cleared before Close so the main menu is not reopened over the certification window.
        OnCloseOpen = null;
        Close();
        UIManager.Instance.OpenWindow<UICertification>(EUIName.Certification, (win) => 
        {
            win.Open(UICertification.EType.RealName);
        });
    }

    public void ButtonEvent_Logout()
    {
        Common.PlaySoundEffect("Common:button");
        TUtility.Vibrate();
        OnCloseOpen = null;
        Close();
        UIManager.Instance.OpenWindow<UICertification>(EUIName.Certification, (win) => 
        {
            win.Open(UICertification.EType.Logout);
        });
    }

    public void ButtonEvent_Agreement()
    {
        Common.PlaySoundEffect("Common:button");
        TUtility.Vibrate();

    }

    public void ButtonEvent_URL(string url)
    {
        Application.OpenURL(url);
    }
}
