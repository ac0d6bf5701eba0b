/*
 * Shows a currency count and animates changes to it: UpdateNum counts the label from its shown
 * value to the new one over m_AnimeDuration, while copies of Obj_Anime fly toward the icon. A new
 * update stops the running count and resumes from the label's value, and OnAddAnimeOver fires once
 * at the end.
 */
using DG.Tweening;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class PlayerInfoCurrency : MonoBehaviour
{
    public CoinAnimation Obj_Anime;
    public Transform Root_CoinAnime;
    [Space]
    public Button m_Button;

    public Text Label_Num;

    public Image Im_Icon;

    public Image Im_Add;

    public Action OnAddAnimeOver;

    [Space]
    public float m_AnimeDuration = 1;

    public void Init(int num)
    {
        Label_Num.text = string.Empty + num;
    }
    /// <param name="num"></param>
    /// <param name="startPos">开始动画的世界坐标(非空时播放飞币动画</param>
    public void UpdateNum(int num, Vector3? startPos)
    {
        // Coroutines can't start on an inactive object, so the label is set at once and no
        // animation or callback runs.
        if (!gameObject.activeSelf)
        {
            Label_Num.text = string.Empty + num;
            return;
        }
        if (Co_AddAnime != null)
        {
            StopCoroutine(Co_AddAnime);
        }
        Co_AddAnime = StartCoroutine(_ShowAddAnime(num,startPos));
    }

    Coroutine Co_AddAnime;
    /// <param name="newNum"></param>
    /// <param name="startPos">开始动画的世界坐标(非空时播放飞币动画</param>
    /// <returns></returns>
    IEnumerator _ShowAddAnime(int newNum, Vector3? startPos)
    {
        // The label only holds integers written by this class, so parsing succeeds, and a
        // restarted count begins where the last one stopped.
        float nowNum = int.Parse(Label_Num.text);

        float duration = m_AnimeDuration;
        float creatCoinInterval = 0;
        yield return new WaitWhile(() =>
        {
            Label_Num.text = string.Empty + (int)Mathf.Lerp(nowNum, newNum, 1 - duration / m_AnimeDuration);

            // Coins spawn every 0.1 s, and only when the value rises and a start point is given.
            // They stop once less time remains than a coin's flight.
            if (startPos.HasValue&&(newNum-nowNum)>0&&creatCoinInterval <= 0f&&duration>Obj_Anime.Duration)
            {
                CoinAnimation coin = Instantiate(Obj_Anime, Root_CoinAnime);

                coin.Play(Root_CoinAnime.InverseTransformPoint(startPos.Value), Root_CoinAnime.InverseTransformPoint(Im_Icon.transform.position), null);

                creatCoinInterval = 0.1f;
            }

            duration -= Time.fixedDeltaTime;

            creatCoinInterval -= Time.fixedDeltaTime;

            return duration > 0;
        });

        Label_Num.text = string.Empty + newNum;

        if (OnAddAnimeOver != null)
        {
            OnAddAnimeOver();
            OnAddAnimeOver = null;
        }
    }

}
