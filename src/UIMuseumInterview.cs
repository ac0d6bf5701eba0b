/*
 * Shows the interview reward dialog over the scene's interview spot, pays 400 coins for a watched
 * reward video, and on closing moves the camera away from the interview before reopening the
 * museum window.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class UIMuseumInterview : UIWindowBase
{
    public RectTransform Dialog;
    public Button Btn_Video;
    public Button Btn_NoThanks;

    IEnumerator Start()
    {
        UIManager.CreatPlayerInfoItem(transform);

        // Projects the scene's "Dialog" anchor to the screen with the main camera, then into this
        // window's local space with the UI camera, so the UI dialog sits over it.
        Vector2 screenPos = RectTransformUtility.WorldToScreenPoint(Camera.main, MuseumSceneManager.Instance.InterviewRoot.transform.Find("Dialog").position);
        Vector2 pos = Vector2.zero;
        RectTransformUtility.ScreenPointToLocalPointInRectangle(GetComponent<RectTransform>(), screenPos, UIManager.Instance.m_Camera, out pos);
        Dialog.localPosition = pos;

        // The dialog appears only after a 2 s wait.
        yield return new WaitForSeconds(2);
        Dialog.gameObject.SetActive(true);
    }

    public override void Close()
    {
        base.Close();
        MuseumSceneManager.Instance.CameraQuitInterview(() => { UIManager.Instance.OpenWindow<UIMuseum>(EUIName.Museum); });
    }
    public void ButtonEvent_VideoGet()
    {
        Common.PlaySoundEffect("Common:button");
        TUtility.Vibrate(1);

        AdsManager.ShowRewardAds(AdsManager.ERewardVideoType.MuseumInterview, null, (bool success) =>
        {
            if (success)
            {
                // Disabling both buttons stops a second claim during the 1 s before Close runs.
                Btn_Video.interactable = false;
                Btn_NoThanks.gameObject.SetActive(false);
                GameData.SetCoin(400, Btn_Video.transform.position);
                Invoke("Close", 1f);
            }
        });
    }
    public void ButtonEvent_NoThanks()
    {
        Common.PlaySoundEffect("Common:button");
        TUtility.Vibrate(1);

        AdsManager.ShowInsertAds(AdsManager.EInserType.MuseumInterviewNoThanks);
        Close();
    }
}
