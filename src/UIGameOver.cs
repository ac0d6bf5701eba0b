/*
 * End-of-level window. On a win it grants coins, advances progress toward the next unowned skin,
 * awards a new museum exhibit and offers a video for extra coins. On a loss it can offer a hint
 * video with a ten-second countdown that restarts the level when it runs out. Open sets all state
 * and starts coroutines, and AddWinCoin then chains to the skin-unlock window and CheckPopWin, so
 * follow-up popups appear about a second after opening. Button handlers set
 * UIGamePlay.LevelStartType and then route to the next level, a replay, the museum scene or the
 * main menu; reward-video handlers pause the countdown while an ad is open.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class UIGameOver : UIWindowBase
{
    public Button Btn_Main;
    public Button Btn_Countinue;
    public Button Btn_Replay;
    public Button Btn_MoreCoin;
    public Button Btn_TimeScaleMask;
    public Button Btn_Skip;
    public GameObject[] Root_Result;//win lose
    public GameObject[] Root_LoseType;//hint noHint
    public Image Im_SkinProgress;
    public Image Im_HintProgress;
    public Image Im_GetCoin;
    public Image Im_SliderFullIcon;
    public Text Label_IQ;
    public Text Label_SkinProgress;
    public Text Label_HintProgress;
    public Text Label_Coin;
    public Text Label_VideoCoin;
    public Text Label_VideoCoinBonus;
    public Transform LightStart;
    public Transform LightEnd;
    public Transform LightObj;
    public Animation RootTopHint;
    public Animation HintAnime;

    /// <summary>
    /// Set while a reward video opened from this window is showing, so that Update freezes the loss
    /// countdown; only the hint callback clears it again.
    /// </summary>
    private bool b_PauseCountDown;
    /// <summary>
    /// Seconds left on the loss countdown. Update divides by the literal 10 for the fill, so the
    /// two values must match.
    /// </summary>
    private float hintTime = 10f;
    private SkinConfig m_CurrentSkin;
    /// <summary>
    /// Skin progress percent before this level's gain, used as the start of the fill animation.
    /// </summary>
    private float m_OldSkinProgress;
    /// <summary>
    /// Set when this win pushes skin progress to 100 or more; AddWinCoin then opens the unlock
    /// window before CheckPopWin.
    /// </summary>
    private bool b_IsUnlockSkin;
    /// <summary>
    /// Exhibit newly awarded by this win, or null; GoNextLevel passes it to the museum on interview
    /// levels.
    /// </summary>
    private MuseumConfig museumAward;
    /// <summary>
    /// Whether this result advances the saved level. It gates skin progress, follow-up popups and
    /// the interview and bonus-level routes.
    /// </summary>
    private bool Is_UpdateLevelIndex;
    /// <summary>
    /// Level indices of 1000 and above count as bonus levels. They lower the video coin multiplier
    /// from 4 to 2 and change where Continue leads.
    /// </summary>
    private bool b_IsBonusLevel;

    #region

    public void Open(bool win, bool updateLevelIndex, bool sendMT = true)
    {
        UIManager.ShowCrossAds();

        b_IsBonusLevel = GameManager.CurrentLevel.Index >= 1000;
        Is_UpdateLevelIndex = updateLevelIndex;

        // IQ starts at 120 on a win or 70 on a loss, loses 2 per unit of GameTime, and is clamped
        // to 70–99 on a win and 0–99 on a loss. For example, a win with GameTime 30 gives
        // 120-60=60, which is raised to 70, while GameTime 15 gives 90.
        float iq = (win ? 120 : 70) - GameManager.Instance.GameTime * 2;
        iq = Mathf.Clamp(iq, win ? 70 : 0, 99);

        if (win)
        {
            UIManager.CreatPlayerInfoItem(this.transform);
            // The coroutine grants the coins a frame later and also drives the skin-unlock window
            // and follow-up popups.
            StartCoroutine(AddWinCoin());

            //皮肤
            if (SkinManager.Instance.GetOwnSkinCount() < SkinSetting.Instance.Skins.Length)
            {
                // For a ShowIndexValue within range, the two loops scan every index once, starting
                // at ShowIndexValue and wrapping to 0. For example, with 5 skins, ShowIndexValue 3
                // and skins 1 and 4 unowned, skin 4 is chosen.
                m_CurrentSkin = null;
                for (int i = SkinManager.Instance.ShowIndexValue; i < SkinSetting.Instance.Skins.Length; i++)
                {
                    if (!SkinManager.Instance.CheckSkinOwn(SkinSetting.Instance.Skins[i].Key))
                    {
                        m_CurrentSkin = SkinSetting.Instance.Skins[i];
                        break;
                    }
                }

                if (m_CurrentSkin == null)
                {
                    for (int i = 0; i < SkinManager.Instance.ShowIndexValue; i++)
                    {
                        // Caps the wrap-around scan when ShowIndexValue exceeds the skin count.
                        if (i >= SkinSetting.Instance.Skins.Length)
                        {
                            break;
                        }
                        if (!SkinManager.Instance.CheckSkinOwn(SkinSetting.Instance.Skins[i].Key))
                        {
                            m_CurrentSkin = SkinSetting.Instance.Skins[i];
                            break;
                        }
                    }
                }

                // Hides the progress bar when no candidate skin was found.
                if (m_CurrentSkin == null)
                {
                    Im_SkinProgress.transform.parent.gameObject.SetActive(false);
                }
                else
                {
                    // Progress is held as a percentage, while fillAmount takes 0–1, hence the
                    // division by 100.
                    m_OldSkinProgress = SkinManager.Instance.CurrentProgressValue;
                    Im_SkinProgress.fillAmount = m_OldSkinProgress / 100;
                    Label_SkinProgress.text = m_OldSkinProgress + "%";
                    // Progress is saved only when the level index advances and the level grants
                    // some. AddProgress returns the new total, which the coroutine animates
                    // toward.
                    if (Is_UpdateLevelIndex && GameManager.CurrentLevel.AddSkinProgress > 0)
                    {
                        int newProgress = SkinManager.Instance.AddProgress(GameManager.CurrentLevel.AddSkinProgress);
                        StartCoroutine(UpdateSkinProgress(newProgress));
                        if (newProgress >= 100)
                        {
                            b_IsUnlockSkin = true;
                            // Reaching 100 moves the shown skin index to just past the unlocked
                            // skin, so the next win's search starts there.
                            SkinManager.Instance.SetShowSkinIndex(SkinSetting.Instance.GetSkinIndex(m_CurrentSkin.Key) + 1);
                        }
                    }
                }
            }
            else
            {
                Im_SkinProgress.transform.parent.gameObject.SetActive(false);
            }

            //评价
            switch (GameManager.CurrentLevel.Index)
            {
                // Level 1 shows the first-time rating prompt once and level 3 registers
                // notifications once. Each is guarded by a PlayerPrefs flag that reads 0 while
                // unset.
                case 1:
                    if (PlayerPrefs.GetInt("first_rate_show") == 0)
                    {
                        WJUtils.FirstTimeRating(string.Empty, string.Empty, "market://details?id=YOUR_APP_PACKAGE");
                        PlayerPrefs.SetInt("first_rate_show", 1);
                        PlayerPrefs.Save();
                    }
                    break;
                case 3:
                    if (PlayerPrefs.GetInt("hasRegisterNotification") == 0)
                    {
                        PlayerPrefs.SetInt("hasRegisterNotification", 1);
                        PlayerPrefs.Save();
                        WJUtils.RegisterNotification();
                    }
                    break;
            }
            //博物馆
            if (GameManager.CurrentLevel.MuseumAward != null && !MuseumDataManager.Instance.CheckOwn(GameManager.CurrentLevel.MuseumAward.Key))
            {
                // The exhibit is kept for the interview route in GoNextLevel.
                museumAward = GameManager.CurrentLevel.MuseumAward;
                MuseumDataManager.Instance.AddItem(GameManager.CurrentLevel.MuseumAward.Key);
                RenveVanHelper.Track("getExhibit", GameManager.CurrentLevel.MuseumAward.Key, 1);
            }

            //金币
            Label_Coin.text = "+" + GameManager.CurrentLevel.Money;
            // The video label shows Money times 2 on bonus levels and times 4 otherwise, matching
            // what ButtonEvent_MoreCoin grants. For example, Money 50 shows 200 on a normal level.
            Label_VideoCoin.text = string.Empty + (GameManager.CurrentLevel.Money * (b_IsBonusLevel ? 2 : 4));
            Label_VideoCoinBonus.text = b_IsBonusLevel ? "X2" : "X4";
        }
        else
        {
            // The hint layout is chosen only when the level has plug hint steps. Update's
            // countdown runs only while that layout and the lose result are both visible.
            bool hasHint = GameManager.Instance.m_PlugHintStep != null && GameManager.Instance.m_PlugHintStep.Length > 0;
            Root_LoseType[0].SetActive(hasHint);
            Root_LoseType[1].SetActive(!hasHint);

            if (hasHint)
            {
                StartCoroutine(LightAnime());
            }
        }

        // The localization format string receives the clamped IQ truncated to an int.
        Label_IQ.text = string.Format(LocalizationSetting.Instance.GetString("2026"), (int)iq);
        Root_Result[0].SetActive(win);
        Root_Result[1].SetActive(!win);

        Common.PlaySoundEffect(win ? "Common:win" : "Common:fail");

        //track
        if (sendMT)
        {
            // sendMT is false when called from SkipLevel, which suppresses the levelEnd event
            // there.
            RenveVanHelper.Track("levelEnd", GameManager.Instance.GameTime, win ? 1 : 0, GameManager.Instance.GetPlugSequence(), GameManager.Instance.IsNowLevelHint ? 1 : 0);
        }

        //ads
        if (win)
        {
            // The first callback freezes time and shows the mask button, and the second restores
            // both.
            AdsManager.ShowInsertAds(AdsManager.EInserType.LevelWin, () => { SetTimeScale(true); }, () => { SetTimeScale(false); });
        }

        //button
        RootTopHint.gameObject.SetActive(true);
        // Replay is shown and skip hidden on every open, whatever the result.
        LightObj.gameObject.SetActive(true);
        Btn_Replay.gameObject.SetActive(true);
        Btn_Skip.gameObject.SetActive(false);
    }

    /// <summary>
    /// Fades the background track to silence over 0.5 s, plays the result sound, waits 3 s, then
    /// fades back over 0.5 s to the volume read at the start. Each WaitWhile predicate is evaluated
    /// once per frame and does the per-frame volume step.
    /// </summary>
    private IEnumerator BGFade(bool win)
    {
        var defaultVolume = WJSound2D.BgAudioSource.volume;
        float duration = 0;
        yield return new WaitWhile(() =>
        {
            WJSound2D.BgAudioSource.volume = Mathf.Lerp(defaultVolume, 0, duration / 0.5f);
            duration += Time.deltaTime;
            return duration < 0.5f;
        });

        Common.PlaySoundEffect(win ? "Common:win" : "Common:fail");
        yield return new WaitForSeconds(3);

        duration = 0;
        yield return new WaitWhile(() =>
        {
            WJSound2D.BgAudioSource.volume = Mathf.Lerp(0, defaultVolume, duration / 0.5f);
            duration += Time.deltaTime;
            return duration < 0.5f;
        });
    }
    /// <summary>
    /// Opens at most one follow-up window, chosen by the level's PopWinType, and only when the
    /// level index advanced. The slot-machine and museum-random windows are skipped once all their
    /// items are owned.
    /// </summary>
    private void CheckPopWin()
    {
        if (!Is_UpdateLevelIndex)
        {
            return;
        }
        LevelConfig nextLevel = LevelSetting.Instance.GetLevelByIndex(GameManager.CurrentLevel.Index + 1);
        switch (GameManager.CurrentLevel.PopWinType)
        {
            case ELevelPopWin.SlotMachine:
                if (!MuseumSetting.Instance.CheckSlotMachineOwnAll())
                {
                    UIManager.Instance.OpenWindow<UISlotMachine>(EUIName.SlotMachine);
                }
                break;
            case ELevelPopWin.MuseumRandom:
                if (!MuseumSetting.Instance.CheckNormalOwnAll())
                {
                    UIManager.Instance.OpenWindow<UIMuseumRandom>(EUIName.MuseumRandom);
                }
                break;
            case ELevelPopWin.SaleBundle:
                UIManager.Instance.OpenWindow<UISaleBundle>(EUIName.SaleBundle);
                break;
        }
    }
    /// <summary>
    /// Grants the level's coins from Im_GetCoin's position. After 1 s it opens the skin-unlock
    /// window, which calls CheckPopWin when it closes, or it calls CheckPopWin directly.
    /// WaitForSeconds uses scaled time, so a win interstitial that sets timeScale to 0 delays this
    /// step.
    /// </summary>
    private IEnumerator AddWinCoin()
    {
        yield return new WaitForEndOfFrame();
        GameData.SetCoin(GameManager.CurrentLevel.Money, Im_GetCoin.transform.position);
        yield return new WaitForSeconds(1);
        if (b_IsUnlockSkin)
        {
            UIManager.Instance.OpenWindow<UISkinUnlock>(EUIName.SkinUnlock, win =>
            {
                win.OnCloseOpen = () =>
                {
                    CheckPopWin();
                };
                win.Open(m_CurrentSkin);
            });
        }
        else
        {
            CheckPopWin();
        }
    }
    /// <summary>
    /// After 0.5 s, counts the label and fill from m_OldSkinProgress up to newProgress over 0.5 s
    /// in whole percents. It then sets the exact final value, because the last lerp step can stop
    /// short, and shows the full icon at 100 or more.
    /// </summary>
    private IEnumerator UpdateSkinProgress(int newProgress)
    {
        yield return new WaitForSeconds(0.5f);
        float duration = 0;
        yield return new WaitWhile(() =>
        {
            duration += Time.deltaTime;
            int value = (int)Mathf.Lerp(m_OldSkinProgress, newProgress, duration / 0.5f);
            Im_SkinProgress.fillAmount = value / 100f;
            Label_SkinProgress.text = value + "%";
            return duration < 0.5f;
        });

        Im_SkinProgress.fillAmount = newProgress / 100f;
        Label_SkinProgress.text = newProgress + "%";

        if (newProgress >= 100)
        {
            Im_SliderFullIcon.gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// Puts the light at LightStart and plays the top hint animation after 0.5 s. After another 0.5
    /// s it moves the light to LightEnd over 1 s while scaling it from 0.5 to 1. Finally it plays
    /// the hint animation and parents the light under it.
    /// </summary>
    private IEnumerator LightAnime()
    {
        LightObj.position = LightStart.position;

        yield return new WaitForSeconds(0.5f);
        RootTopHint.Play();

        yield return new WaitForSeconds(0.5f);
        float duration = 0;
        yield return new WaitWhile(() =>
        {
            LightObj.position = Vector3.Lerp(LightStart.position, LightEnd.position, duration);
            LightObj.transform.localScale = Vector3.one * Mathf.Lerp(0.5f, 1, duration);

            duration += Time.deltaTime;
            return duration < 1;
        });
        HintAnime.Play();
        LightObj.SetParent(HintAnime.transform);
    }
    /// <summary>
    /// true freezes game time and shows the mask button, whose handler calls this again with false.
    /// </summary>
    private void SetTimeScale(bool open)
    {
        Time.timeScale = open ? 0 : 1;
        Btn_TimeScaleMask.gameObject.SetActive(open);
    }

    #endregion

    public override void Close()
    {
        base.Close();
        // Undoes the ShowCrossAds call made in Open.
        UIManager.CancleCrossAds();
    }

    private void Update()
    {
        if (b_PauseCountDown)
        {
            return;
        }

        #region

        // The countdown runs only on a loss with the hint layout. Index 0 of Root_LoseType is the
        // hint root and index 1 of Root_Result is the lose root.
        if (!Root_LoseType[0].activeSelf || !Root_Result[1].activeSelf)
        {
            return;
        }
        // Stops once the countdown reaches zero, so the restart below fires only once.
        if (hintTime <= 0)
        {
            return;
        }
        hintTime -= Time.deltaTime;
        // For example, 3.2 s left gives a fill of 0.32 and a label of 4.
        Im_HintProgress.fillAmount = hintTime / 10;
        Label_HintProgress.text = string.Empty + Mathf.CeilToInt(hintTime);
        if (hintTime <= 0)
        {
            // When the countdown expires, it sets OnSceneLoadAds to show the OverCountDown
            // interstitial and restarts the current level through the preloading window.
            AdsManager.OnSceneLoadAds = () => { AdsManager.ShowInsertAds(AdsManager.EInserType.OverCountDown, null, null); };
            UIGamePlay.LevelStartType = EMTLevelStartType.GameOverFailCountDown;
            UIManager.Instance.OpenWindow<UIPreloading>(EUIName.Preloading, win =>
            {
                win.OpenLevel(GameManager.CurrentLevel);
            });
        }

        #endregion
    }


    /// <summary>
    /// Chapter stays null unless interview is true; it is then the chapter of the award's unlock
    /// level, or 0 when there is no award. The method closes every window, shows preloading and
    /// loads the museum scene, passing the award key or an empty string.
    /// </summary>
    public static void GoMuseumShowAward(bool interview, MuseumConfig award, LevelConfig config)
    {
        int? chapter = default;
        if (interview)
        {
            if (award != null)
            {
                chapter = LevelSetting.Instance.GetLevelChapter(award.UnlockLevel).ChapterIndex;
            }
            else
            {
                chapter = 0;
            }
        }
        UIGamePlay.LevelStartType = EMTLevelStartType.MuseumNextLevel;
        MuseumSceneManager.SetMuseumAward(chapter, config, award == null ? string.Empty : award.Key);
        UIManager.Instance.CloseAllWindow();
        UIManager.Instance.OpenWindow<UIPreloading>(EUIName.Preloading);
        SceneManager.LoadScene("MuseumScene");
    }
    private void GoNextLevel(LevelConfig config)
    {
        var cpt = LevelSetting.Instance.GetLevelChapter(GameManager.CurrentLevel);
        // The interview and bonus-level routes apply only when the index advanced. The tourist
        // route applies whenever ShowTourist returns true. Each of these routes returns early.
        switch (GameManager.CurrentLevel.PopWinType)
        {
            case ELevelPopWin.Interview:
                if (Is_UpdateLevelIndex)
                {
                    GoMuseumShowAward(true, museumAward, config);
                    return;
                }
                break;
            case ELevelPopWin.BonusLevel:
                if (Is_UpdateLevelIndex)
                {
                    UIGamePlay.LevelStartType = EMTLevelStartType.GameOverContinueBonusLevel;
                    UIManager.Instance.OpenWindow<UIPreloading>(EUIName.Preloading, win =>
                    {
                        win.OpenLevel(cpt.BonusLevel);
                    });
                    return;
                }
                break;
            case ELevelPopWin.Tourist:
                if (UIMuseumTourist.ShowTourist(UIMuseumTourist.EOpenType.OverNextLevel, config))
                {
                    return;
                }
                break;
        }

        // The last level in the list returns to the main menu instead of opening a next level.
        if (GameManager.CurrentLevel == LevelSetting.Instance.Levels[LevelSetting.Instance.Levels.Count - 1])
        {
            UIManager.Instance.ReturnMainMenu();
        }
        else
        {
            // From a bonus level, config is replaced by the level after the chapter's first level
            // whose PopWinType is BonusLevel. For example, if chapter level 12 has that type, play
            // goes to level 13.
            if (b_IsBonusLevel)
            {
                for (int i = 0; i < cpt.Levels.Length; i++)
                {
                    if (cpt.Levels[i].PopWinType == ELevelPopWin.BonusLevel)
                    {
                        config = LevelSetting.Instance.GetLevelByIndex(cpt.Levels[i].Index + 1);
                        break;
                    }
                }
            }
            UIManager.Instance.OpenWindow<UIPreloading>(EUIName.Preloading, win =>
            {
                win.OpenLevel(config);
            });
        }
    }
    public static void SkipLevel()
    {
        bool updateLevelIndex = false;
        // Progress is saved only when NowLevelIndex is at or past the last of LevelTotalCount.
        // updateLevelIndex is true when this level is at or past the saved index.
        if (GameManager.Instance.NowLevelIndex >= GameManager.Instance.LevelTotalCount - 1)
        {
            updateLevelIndex = GameManager.CurrentLevel.Index >= GameData.GetLevelIndex();
            LevelDataManager.Instance.SetLevelClear(GameManager.CurrentLevel.Index);
            // Past the final level, the saved index becomes the level count and the last-played
            // level is reset to 0; otherwise both point at the next level.
            if (GameManager.CurrentLevel.Index >= LevelSetting.Instance.Levels.Count - 1)
            {
                GameData.SetLevelIndex(LevelSetting.Instance.Levels.Count);
                GameData.SetLevelLastPlay(0);
            }
            else
            {
                GameData.SetLevelIndex(LevelSetting.Instance.GetLevelByIndex(GameManager.CurrentLevel.Index + 1).Index);
                GameData.SetLevelLastPlay(GameManager.CurrentLevel.Index + 1);
            }
        }


        // Reopens a fresh game-over window as a win, with sendMT false so no levelEnd event is
        // sent.
        UIManager.Instance.CloseAllWindow();
        UIManager.Instance.OpenWindow<UIGameOver>(
            EUIName.GameOver,
            win =>
            {
                win.Open(true, updateLevelIndex, false);
            });
    }
    public void ButtonEvent_Continue()
    {
        Common.PlaySoundEffect("Common:button");
        TUtility.Vibrate(1);
        // From saved level 2 onward, continuing needs a network connection; without one, a warning
        // window opens instead.
        if (GameData.GetLevelIndex() >= 2 && Application.internetReachability == NetworkReachability.NotReachable)
        {
            UIManager.Instance.OpenWindow<UINetWarning>(EUIName.NetWarning);
            return;
        }

        AdsManager.ShowInsertAds(AdsManager.EInserType.LevelWinClickContinue, null, null);

        UIGamePlay.LevelStartType = EMTLevelStartType.GameOverContinue;

        LevelConfig config = LevelSetting.Instance.GetLevelByIndex(GameManager.CurrentLevel.Index + 1);

        // A named ending cut scene plays first, and GoNextLevel runs from its completion callback
        // with the level looked up above.
        if (!string.IsNullOrEmpty(GameManager.CurrentLevel.AnimeEndingName))
        {
            CutSceneManager.PlayCutScenes(GameManager.CurrentLevel.AnimeEndingName, () => GoNextLevel(config));
        }
        else
        {
            GoNextLevel(config);
        }
    }
    /// <summary>
    /// A successful view grants the same multiple shown on the video label, then hides the button
    /// so the reward is taken once.
    /// </summary>
    public void ButtonEvent_MoreCoin()
    {
        Common.PlaySoundEffect("Common:button");
        TUtility.Vibrate(1);

        AdsManager.ShowRewardAds(b_IsBonusLevel ? AdsManager.ERewardVideoType.SinbadEarnTimes : AdsManager.ERewardVideoType.WinMoreCoin, null,
            success =>
            {
                if (success)
                {
                    GameData.SetCoin(GameManager.CurrentLevel.Money * (b_IsBonusLevel ? 2 : 4), Btn_MoreCoin.transform.position);
                    Btn_MoreCoin.gameObject.SetActive(false);
                }
            }, null, null);
    }
    public void ButtonEvent_WinReplay()
    {
        Common.PlaySoundEffect("Common:button");
        TUtility.Vibrate(1);

        AdsManager.ShowInsertAds(AdsManager.EInserType.LevelWinClickReplay, null, null);

        UIGamePlay.LevelStartType = EMTLevelStartType.GameOverWinReplay;
        UIManager.Instance.OpenWindow<UIPreloading>(EUIName.Preloading, win =>
        {
            win.OpenLevel(GameManager.CurrentLevel);
        });
    }
    /// <summary>
    /// The countdown pauses only if ShowRewardAds reports that the ad opened. The callback resumes
    /// the countdown whatever the outcome, and on success replays the level with IsShowHint set.
    /// </summary>
    public void ButtonEvent_Hint()
    {
        Common.PlaySoundEffect("Common:button");
        TUtility.Vibrate(1);

        bool adsOpen = AdsManager.ShowRewardAds(AdsManager.ERewardVideoType.GameOverFailHint, null,
            success =>
            {
                b_PauseCountDown = false;
                if (success)
                {
                    UIGamePlay.LevelStartType = EMTLevelStartType.GameOverHintReplay;
                    GameManager.IsShowHint = true;
                    UIManager.Instance.OpenWindow<UIPreloading>(EUIName.Preloading, win =>
                    {
                        win.OpenLevel(GameManager.CurrentLevel);
                    });
                }
            }, null, null);
        if (adsOpen)
        {
            b_PauseCountDown = true;
        }
    }
    public void ButtonEvent_Replay()
    {
        Common.PlaySoundEffect("Common:button");
        TUtility.Vibrate(1);

        UIGamePlay.LevelStartType = EMTLevelStartType.GameOverFailReplay;
        UIManager.Instance.OpenWindow<UIPreloading>(EUIName.Preloading, win =>
        {
            win.OpenLevel(GameManager.CurrentLevel);
        });
    }
    /// <summary>
    /// Same restart as countdown expiry, but with the no-thanks start type and interstitial.
    /// </summary>
    public void ButtonEvent_NoThanks()
    {
        Common.PlaySoundEffect("Common:button");
        TUtility.Vibrate(1);

        AdsManager.OnSceneLoadAds = () => { AdsManager.ShowInsertAds(AdsManager.EInserType.OverNoThanks, null, null); };
        UIGamePlay.LevelStartType = EMTLevelStartType.GameOverFailNoThanks;
        UIManager.Instance.OpenWindow<UIPreloading>(EUIName.Preloading, win =>
        {
            win.OpenLevel(GameManager.CurrentLevel);
        });
    }
    /// <summary>
    /// Returns to the main menu only if the tourist window did not show.
    /// </summary>
    public void ButtonEvent_Main()
    {
        AdsManager.OnSceneLoadAds = () => { AdsManager.ShowInsertAds(AdsManager.EInserType.OverReturnMain, null, null); };
        if (!UIMuseumTourist.ShowTourist(UIMuseumTourist.EOpenType.OverReturnMain))
        {
            UIManager.Instance.ReturnMainMenu();
        }
        Common.PlaySoundEffect("Common:button");
        TUtility.Vibrate(1);
    }
    /// <summary>
    /// Handler for the mask button shown during the win interstitial; it restores normal time.
    /// </summary>
    public void ButtonEvent_ResetTimeScale()
    {
        SetTimeScale(false);
    }
    /// <summary>
    /// Pauses the countdown while the skip video is open. A successful view calls SkipLevel, which
    /// closes every window.
    /// </summary>
    public void ButtonEvent_Skip()
    {
        bool open = AdsManager.ShowRewardAds(AdsManager.ERewardVideoType.GameOverSkip, null,
          success =>
          {
              if (success)
              {
                  SkipLevel();
              }
          }, null, null);
        if (open)
        {
            b_PauseCountDown = true;
        }
        Common.PlaySoundEffect("Common:button");
        TUtility.Vibrate(1);
    }
    public void ButtonEvent_Rate()
    {
        Common.PlaySoundEffect("Common:button");
        Application.OpenURL("market://details?id=YOUR_APP_PACKAGE");
    }
    public void ButtonEvent_Share()
    {
        TUtility.Vibrate(1);
        Common.PlaySoundEffect("Common:button");
        UIManager.GameShare();
    }
    /// <summary>
    /// Only plays the button sound.
    /// </summary>
    public void ButtonEvent_Rank()
    {
        Common.PlaySoundEffect("Common:button");
    }

}
