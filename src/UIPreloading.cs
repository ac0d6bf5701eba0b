/*
 * Loading overlay that animates dots while it is open, picks and starts a level, and fades out
 * before it really closes. Close is overridden to run CloseAlpha, which calls the base Close only
 * after the fade.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class UIPreloading : UIWindowBase
{
    public CanvasGroup m_Group;
    public Text Label_Txt;

    private AsyncOperation m_Opatation;

    public float m_Duration = 0.1f;
    public int m_PointMaxNum = 3;
    public float m_CloseDutation = 2f;

    void Start()
    {
        StartCoroutine(PreLoad());
    }

    /// <summary>
    /// With a null config the level comes from saved progress: indexes above the level count are
    /// clamped down to it, a last-played index out of range resets to 0, and once every level is
    /// done the last played level is replayed; for example, with 10 levels and a saved index of 10
    /// it loads GetLevelLastPlay().
    /// </summary>
    public void OpenLevel(LevelConfig config = null)
    {
        if (config == null)
        {
            //检测关卡是否配置错误
            if (GameData.GetLevelIndex() > LevelSetting.Instance.Levels.Count)
            {
                GameData.SetLevelIndex(LevelSetting.Instance.Levels.Count);
            }
            if (GameData.GetLevelLastPlay() >= LevelSetting.Instance.Levels.Count)
            {
                GameData.SetLevelLastPlay(0);
            }
            if (GameData.GetLevelIndex() < LevelSetting.Instance.Levels.Count)
            {
                config = LevelSetting.Instance.GetLevelByIndex(GameData.GetLevelIndex());
                GameData.SetLevelLastPlay(config.Index);
            }
            else
            {
                config = LevelSetting.Instance.GetLevelByIndex(GameData.GetLevelLastPlay());
            }
        }

        // The opening cutscene plays only when the level has one and the start type is one of
        // these; the scene load then runs from the cutscene callback.
        if (!string.IsNullOrEmpty(config.AnimeOpeningName) && 
            (          UIGamePlay.LevelStartType == EMTLevelStartType.MainMenuStart
                    || UIGamePlay.LevelStartType == EMTLevelStartType.GameOverContinue 
                    || UIGamePlay.LevelStartType == EMTLevelStartType.None 
                    || UIGamePlay.LevelStartType == EMTLevelStartType.MuseumNextLevel
                    || UIGamePlay.LevelStartType == EMTLevelStartType.BonusLevelSelect 
                    || UIGamePlay.LevelStartType == EMTLevelStartType.GameOverContinueBonusLevel)
            )
        {
            CutSceneManager.PlayCutScenes(config.AnimeOpeningName, ()=> { GameManager.SetConfigToLoadScene(config); });
        }
        else
        {
            GameManager.SetConfigToLoadScene(config);
        }    
    }

    public override void Close()
    {
        StartCoroutine(CloseAlpha());
    }

    /// <summary>
    /// The wait returns true every frame, so it never ends on its own; each m_Duration the label
    /// shows count dots, cycling ".", "..", "..." for m_PointMaxNum 3.
    /// </summary>
    IEnumerator PreLoad()
    {
        float duration = m_Duration;
        int count = 1;
        yield return new WaitWhile(() =>
        {
            duration -= Time.unscaledDeltaTime;
            if (duration <= 0)
            {
                Label_Txt.text = ".".PadRight(count, '.');
                
                count++;
                if (count > m_PointMaxNum)
                {
                    count = 1;
                }             
                duration = m_Duration;
            }

            return true;
        });
    }

    IEnumerator CloseAlpha()
    {
        yield return new WaitForEndOfFrame();

        float duration = m_CloseDutation;

        yield return new WaitWhile(() =>
        {
            duration -= Time.unscaledDeltaTime;
            // With m_CloseDutation 2, 1 - duration starts at -1 and Lerp clamps it to 0, so alpha
            // stays 1 for the first second and then fades to 0 over the last one.
            m_Group.alpha = Mathf.Lerp(1, 0, 1 - duration);
            return duration > 0;
        });
        Clsoe();
    }

    void Clsoe()
    {
        base.Close();
    }
}
