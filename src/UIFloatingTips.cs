/*
 * Shows a text tip, then closes itself by Invoke after a delay equal to the animation clip's
 * length.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIFloatingTips : UIWindowBase
{
    public Animation m_Animation;
    public Text Label_Info;

    public override void Close()
    {
        base.Close();
    }
    public void Open(string txt)
    {
        Label_Info.text = txt;
        Invoke("Close", m_Animation.clip.length);
    }
}
