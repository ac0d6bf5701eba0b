/*
 * A window with three exclusive panels, for real-name entry, account logout and play-time timeout,
 * where Open shows only the panel matching its argument and sets the title text to match. Each
 * button handler plays the button sound and vibration before acting. Confirming identity checks
 * both fields, closes the window and passes them to AntiAddictSystem.DoAuthentication, whose
 * callbacks show a floating tip. Closing always reopens the main menu window.
 */
using UnityEngine;
using UnityEngine.UI;

public class UICertification : UIWindowBase
{
    public enum EType
    {
        RealName,
        Logout,
        Timeout,
    }
    public GameObject Root_RealName;
    public GameObject Root_Logout;
    public GameObject Root_Timeout;
    public Button Btn_Close;
    public Text Label_Title;
    public InputField Input_Name;
    public InputField Input_Identity;

    public void Open(EType openType)
    {
        // Each SetActive compares against openType, so only the matching root stays visible.
        Root_RealName.SetActive(EType.RealName == openType);
        Root_Logout.SetActive(EType.Logout == openType);
        Root_Timeout.SetActive(EType.Timeout == openType);
        switch (openType)
        {
            case EType.RealName:
                Label_Title.text = "实名认证";
                break;
            case EType.Logout:
                Label_Title.text = "注销账号";
                break;
            // Only the Timeout case touches Btn_Close, hiding it, and no case turns it back on.
            case EType.Timeout:
                Label_Title.text = "防沉迷";
                Btn_Close.gameObject.SetActive(false);
                break;
        }
    }

    /// <summary>
    /// Every close reopens the main menu, including the close inside ButtonEvent_SureIdentity.
    /// </summary>
    public override void Close()
    {
        base.Close();
        UIManager.Instance.OpenWindow<UIMainMenu>(EUIName.MainMenu);
    }
    public void ButtonEvent_Close()
    {
        Close();
        Common.PlaySoundEffect("Common:button");
        TUtility.Vibrate(1);
    }
    public void ButtonEvent_SureIdentity()
    {
        Common.PlaySoundEffect("Common:button");
        TUtility.Vibrate(1);

        // An empty name or identity number shows a tip and leaves the window open; no other check
        // is made on either value here.
        if (string.IsNullOrEmpty(Input_Name.text) || string.IsNullOrEmpty(Input_Identity.text))
        {
            UIManager.Instance.CreatFloatingTips("请输入真实姓名和身份证号");
            return;
        }

        // The window closes and the main menu reopens before the request is made, and neither
        // callback reopens this window.
        Close();
        AntiAddictSystem.DoAuthentication(Input_Name.text, Input_Identity.text,
            Success: () => { UIManager.Instance.CreatFloatingTips("实名认证成功"); },
            Failed: () => { UIManager.Instance.CreatFloatingTips("实名认证失败"); });
    }
    public void ButtonEvent_SureLogout()
    {
        Common.PlaySoundEffect("Common:button");
        TUtility.Vibrate(1);

        // Clears anti-addiction data without closing the window.
        AntiAddictSystem.ClearData();
    }
    public void ButtonEvent_Timeout()
    {
        Common.PlaySoundEffect("Common:button");
        TUtility.Vibrate(1);

        // The timeout panel has its close button hidden, so this quit is its only action.
        Application.Quit();
    }
}
