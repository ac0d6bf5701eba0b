/*
 * Drives a two-state toggle. SetDefaultState poses the animation without playing it through. Each
 * click flips IsOn, plays the matching clip and passes the new state to OnChangeState.
 */
using UnityEngine;
using UnityEngine.UI;

public class ButtonOnOff : MonoBehaviour {

    public Animation m_Animation;
    public Text Label_On;
    public Text Label_Off;
    public Image Im_On;

    private const string KEY_ON = "UIButton_OnOff_On";
    private const string KEY_OFF = "UIButton_OnOff_Off";

    public System.Action<bool> OnChangeState;

    public bool IsOn { get; private set; }

    public void SetDefaultState(bool on)
    {
        IsOn = on;

        // Plays the opposite state's clip, then Sample applies its first frame and Stop halts it.
        // The toggle is left posed at that frame, e.g. on=true shows the start of the off clip.
        m_Animation.Play(IsOn ? KEY_OFF : KEY_ON);
        m_Animation.Sample();
        m_Animation.Stop();
    }

    public void ButtonEvent_Click()
    {
        IsOn = !IsOn;
        m_Animation.Play(IsOn ? KEY_ON : KEY_OFF);

        if (OnChangeState != null)
        {
            OnChangeState(IsOn);
        }
    }

    /// <summary>
    /// When the component is reset in the editor, the references are filled from children named
    /// "on" and "off", if they exist.
    /// </summary>
    void Reset()
    {
        m_Animation = gameObject.GetComponent<Animation>();

        var on = transform.Find("on");
        if (on != null)
        {
            Im_On = on.GetComponent<Image>();
            Label_On = on.GetComponentInChildren<Text>();
        }

        var off = transform.Find("off");
        if (off != null)
        {
            Label_Off = off.GetComponentInChildren<Text>();
        }
    }
}
