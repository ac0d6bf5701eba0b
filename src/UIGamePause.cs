/*
 * Pause window that freezes game time in Start and restores it in Close or on return to the main
 * menu. Each setting is a pair of buttons: index 0 is shown while the setting is off and index 1
 * while it is on. The pairs are set up from the PlayerPrefs mute flags and GameData's vibration
 * value, and each handler writes the setting and swaps its pair.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIGamePause : UIWindowBase
{
    public Button[] Btn_Audio;
    public Button[] Btn_BGM;
    public Button[] Btn_Vibrate;

    /// <summary>
    /// Unity calls Start only once per instance, so the freeze happens on the first activation
    /// only.
    /// </summary>
    private void Start()
    {
        Time.timeScale = 0;
        // Missing keys default to 0, meaning not muted, so the on-state button shows.
        Btn_Audio[0].gameObject.SetActive(PlayerPrefs.GetInt("isSound2DMuteSoundEffect", 0) == 1);
        Btn_Audio[1].gameObject.SetActive(PlayerPrefs.GetInt("isSound2DMuteSoundEffect", 0) == 0);
        Btn_BGM[0].gameObject.SetActive(PlayerPrefs.GetInt("isSound2DMuteBackground", 0) == 1);
        Btn_BGM[1].gameObject.SetActive(PlayerPrefs.GetInt("isSound2DMuteBackground", 0) == 0);
        Btn_Vibrate[0].gameObject.SetActive(!GameData.GetVibrate());
        Btn_Vibrate[1].gameObject.SetActive(GameData.GetVibrate());
    }

    public override void Close()
    {
        base.Close();
        Time.timeScale = 1;
    }

    public void ButtonEvent_Close()
    {
        Close();
        Common.PlaySoundEffect("Common:button");
        TUtility.Vibrate(1);
    }
    public void ButtonEvent_Vibrate(bool on)
    {
        GameData.SetVibrate(on);
        Btn_Vibrate[0].gameObject.SetActive(!on);
        Btn_Vibrate[1].gameObject.SetActive(on);
        Common.PlaySoundEffect("Common:button");
        TUtility.Vibrate(1);
    }
    public void ButtonEvent_Audio(bool on)
    {
        // Mute is the inverse of on, so the off button appears exactly when the sound is muted.
        WJSound2D.MuteSoundEffect = !on;
        Btn_Audio[0].gameObject.SetActive(!on);
        Btn_Audio[1].gameObject.SetActive(on);
        Common.PlaySoundEffect("Common:button");
        TUtility.Vibrate(1);
    }
    public void ButtonEvent_BGM(bool on)
    {
        WJSound2D.MuteBackground = !on;
        Btn_BGM[0].gameObject.SetActive(!on);
        Btn_BGM[1].gameObject.SetActive(on);
        Common.PlaySoundEffect("Common:button");
        TUtility.Vibrate(1);
    }
    /// <summary>
    /// Returns to the main menu with time running again.
    /// </summary>
    public void ButtonEvent_Main()
    {
        Time.timeScale = 1;
        UIManager.Instance.ReturnMainMenu();
        Common.PlaySoundEffect("Common:button");
        TUtility.Vibrate(1);
    }

    /// <summary>
    /// Same as the close button: Close restores time.
    /// </summary>
    public void ButtonEvent_Continue()
    {
        Close();
        Common.PlaySoundEffect("Common:button");
        TUtility.Vibrate(1);
    }
    public void ButtonEvent_PrivacyGarveren()
    {
        // Opens the privacy policy page.
        WJUtils.OpenURL("https://www.privacy-host.example/privacy/policy.html", true);
        Common.PlaySoundEffect("Common:button");
        TUtility.Vibrate(1);
    }
}
