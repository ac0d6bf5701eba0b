/*
 * Drives one bonus-level entry. Init fills the icon and reward text from a LevelConfig and shows
 * either the video badge or the lock mask. A click then either warns that the entry is locked or
 * starts that level through the preloading window.
 */
using UnityEngine;
using UnityEngine.UI;

public class PartLevelBonus : MonoBehaviour
{
    public RawImage RI_Icon;
    public Text Label_Reward;

    public Image Im_Video;
    public Image Im_Mask;

    public LevelConfig m_Config;

    public void Init(LevelConfig config, bool isOpen)
    {
        m_Config = config;
        RI_Icon.texture = Resources.Load<Texture>("Texture/BonusLevel/" + m_Config.name);
        Label_Reward.text = "" + m_Config.Money;
        Im_Video.gameObject.SetActive(isOpen);
        Im_Mask.gameObject.SetActive(!isOpen);
    }

    public void ButtonEvent_Click()
    {
        // The mask's visibility is the lock state set by Init, and the early return also skips the
        // click sound and vibration.
        if (Im_Mask.gameObject.activeSelf)
        {
            UIManager.Instance.CreatFloatingTips(LocalizationSetting.Instance.GetString("2016"));
            return;
        }
        else
        {
            UIGamePlay.LevelStartType = EMTLevelStartType.BonusLevelSelect;
            UIManager.Instance.OpenWindow<UIPreloading>(EUIName.Preloading, (win) =>
            {
                win.OpenLevel(m_Config);
            });
        }

        Common.PlaySoundEffect("Common:button");
        TUtility.Vibrate();
    }
}
