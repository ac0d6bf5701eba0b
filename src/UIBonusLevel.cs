/*
 * Window shown with a timeline. Watching a reward ad closes it and sets the timeline's root
 * playable speed back to 1. Declining closes it, then reloads the last played level or returns to
 * the main menu.
 */
using UnityEngine;
using UnityEngine.UI;
using UIEnum;
using UnityEngine.Playables;

public class UIBonusLevel : UIWindowBase
{
    public Text Label_Reward;
    private PlayableDirector targetDirector;

    /// <summary>
    /// Must be called before the ad button is used, so that the success callback has a director to
    /// resume.
    /// </summary>
    public void Open(PlayableDirector director)
    {
        targetDirector = director;
    }

    public override void Close()
    {
        base.Close();
    }

    public void ButtonEvent_VideoGet()
    {
        Common.PlaySoundEffect("Common:button");
        TUtility.Vibrate(1);

        // The reward type depends on how the level was started: a continue after game over, or
        // otherwise a skip.
        AdsManager.ShowRewardAds(UIGamePlay.LevelStartType == EMTLevelStartType.GameOverContinueBonusLevel ? 
            AdsManager.ERewardVideoType.Mt110Continue : AdsManager.ERewardVideoType.Mt110Skip, null, (bool success) =>
            {
                if (success)
                {
                    Close();
                    targetDirector.playableGraph.GetRootPlayable(0).SetSpeed(1);
                }
            });
    }

    public void ButtonEvent_NoThanks()
    {
        Common.PlaySoundEffect("Common:button");
        TUtility.Vibrate(1);
        // The follow-up is added to OnCloseOpen before Close is called, so it runs from the
        // window's close handling. On the game-over bonus path it marks the start type as declined
        // and reopens the last played level through the preloading window.
        OnCloseOpen += delegate ()
        {
            CutSceneManager.Instance.TrackEndMT(false);

            switch(UIGamePlay.LevelStartType)
            {
                case EMTLevelStartType.GameOverContinueBonusLevel:
                    {
                        UIGamePlay.LevelStartType = EMTLevelStartType.GameOverContinueBonuesLevelNo;
                        LevelConfig lastPlayLevelConfig = LevelSetting.Instance.GetLevelByIndex(GameData.GetLevelLastPlay());
                        UIManager.Instance.OpenWindow<UIPreloading>(EUIName.Preloading, (win) =>
                        {
                            win.OpenLevel(lastPlayLevelConfig);
                        });
                    }
                    break;
                default:
                    UIManager.Instance.ReturnMainMenu();
                    break;
            }
        };
        Close();
    }
}
