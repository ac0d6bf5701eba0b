/*
 * Picks an uncollected tourist, loads the museum scene to show it, and offers it for a reward
 * video that pays 250 coins and records the tourist. ShowTourist is the static entry point: it
 * stores the open type and the chosen config, opens the preloading window and loads "MuseumScene",
 * returning false when no tourist qualifies. The window itself places its dialog over the scene's
 * tourist spot and tracks each step with the tourist key and open type.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class UIMuseumTourist : UIWindowBase
{
    public RectTransform Dialog;
    public Button Btn_Video;
    public Button Btn_NoThanks;

    /// <summary>
    /// Counts every time the window starts, kept in PlayerPrefs and saved on each write; it is sent
    /// with the reward tracking event.
    /// </summary>
    private static int PopTimes
    {
        get
        {
            return PlayerPrefs.GetInt("_PopMuseumTourist_", 0);
        }
        set
        {
            PlayerPrefs.SetInt("_PopMuseumTourist_", value);
            PlayerPrefs.Save();
        }
    }

    private static float LastShowTime = 0;

    public enum EOpenType {
        None,
        Login,
        OverReturnMain,
        OverNextLevel
    }

    private static EOpenType OpenType;
    public static bool ShowTourist(EOpenType open, LevelConfig nextConfig = null) {
        OpenType = open;
        List<TouristConfig> list = new List<TouristConfig>();

        for (int i = 0; i < MuseumSetting.Instance.TouristConfigs.Length; i++)
        {
            // A tourist qualifies if it is not yet collected and its unlock level index is below
            // the current level index.
            if (!MuseumDataManager.Instance.CheckTourist(MuseumSetting.Instance.TouristConfigs[i].Key) &&
                MuseumSetting.Instance.TouristConfigs[i].UnlockLevel.Index < GameData.GetLevelIndex())
            {
                list.Add(MuseumSetting.Instance.TouristConfigs[i]);
            }
        }

        if (list.Count > 0)
        {
            LastShowTime = Time.realtimeSinceStartup;
            // With more than one candidate, the last shown tourist is dropped so the same one is
            // not picked twice in a row.
            if (LastShowConfig != null && list.Count > 1)
            {
                list.Remove(LastShowConfig);
            }
            TouristConfig touristConfig = list[Random.Range(0, list.Count)];
            LastShowConfig = touristConfig;
            MuseumSceneManager.SetMuseumTourist(touristConfig, nextConfig);
            UIManager.Instance.OpenWindow<UIPreloading>(EUIName.Preloading);
            SceneManager.LoadScene("MuseumScene");
            return true;
        }
        else
        {
            return false;
        }
    }

    private static TouristConfig LastShowConfig;

    void Start()
    {
        PopTimes++;
        Vector2 screenPos = RectTransformUtility.WorldToScreenPoint(Camera.main, MuseumSceneManager.Instance.TouristShowRoot.transform.Find("Dialog").position);
        Vector2 pos = Vector2.zero;
        RectTransformUtility.ScreenPointToLocalPointInRectangle(GetComponent<RectTransform>(), screenPos, UIManager.Instance.m_Camera, out pos);
        Dialog.localPosition = pos;


        // The third tracking value marks the step: 0 on show, 1 on video tap, 2 after the reward,
        // 3 on decline.
        RenveVanHelper.Track("getTourist", MuseumSceneManager.ShowTouristConfig.Key, 0, (int)OpenType);
    }
    public override void Close()
    {
        base.Close();
    }
    public void ButtonEvent_VideoGet()
    {
        Common.PlaySoundEffect("Common:button");
        TUtility.Vibrate(1);

        RenveVanHelper.Track("getTourist", MuseumSceneManager.ShowTouristConfig.Key, 1, (int)OpenType);
        AdsManager.ShowRewardAds(AdsManager.ERewardVideoType.MuseumTourist, null, (bool success) =>
        {
            if (success)
            {
                Close();
                GameData.SetCoin(250);
                MuseumDataManager.Instance.AddTourist(MuseumSceneManager.ShowTouristConfig.Key);

                foreach (var item in MuseumSceneManager.Instance.Tourists)
                {
                    // The scene tourist is found by GameObject name matching the config key, then
                    // made to walk off with its animation and moveSpeed 1.
                    if (item.name == MuseumSceneManager.ShowTouristConfig.Key)
                    {
                        item.GetComponent<Animation>().Play("tourist_0");
                        item.GetComponentInChildren<Animator>().SetFloat("moveSpeed",1);
                        break;
                    }
                }

                MuseumSceneManager.Instance.CemeraQuitTourist(() => { UIManager.Instance.OpenWindow<UIMuseum>(EUIName.Museum); });
                RenveVanHelper.Track("getTourist", MuseumSceneManager.ShowTouristConfig.Key, 2, (int)OpenType,PopTimes);
            }
        });
    }
    public void ButtonEvent_NoThanks()
    {
        Common.PlaySoundEffect("Common:button");
        TUtility.Vibrate(1);

        AdsManager.ShowInsertAds(AdsManager.EInserType.MuseumTouristNoThanks);

        // The follow-up is attached before Close: without a next level it returns to the main
        // menu, otherwise it loads that level.
        if (MuseumSceneManager.NextLevelConfig == null)
            OnCloseOpen += () => { UIManager.Instance.ReturnMainMenu(); };
        else
            OnCloseOpen += () => { UIManager.Instance.OpenWindow<UIPreloading>(EUIName.Preloading, delegate (UIPreloading win) { win.OpenLevel(MuseumSceneManager.NextLevelConfig); }); };
        
        Close();
        RenveVanHelper.Track("getTourist", MuseumSceneManager.ShowTouristConfig.Key, 3, (int)OpenType);
    }
}
