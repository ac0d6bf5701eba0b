/*
 * Cut-scene overlay whose skip button ends the timeline through CutSceneManager, then plays
 * feedback.
 */
using UnityEngine;
using UnityEngine.UI;

public class UICutScene : UIWindowBase
{
    public override void Close()
    {
        base.Close();
    }
    public void ButtonEvent_Skip()
    {
        CutSceneManager.Instance.OnTimelineOver(true);
        Common.PlaySoundEffect("Common:button");
        TUtility.Vibrate(1);
    }
}
