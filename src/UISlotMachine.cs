/*
 * Museum prize slot machine. Start stacks an icon for every slot-machine item that is not owned
 * and whose unlock level is below the current one, closes at once if none qualify, and picks the
 * prize at random. After a successful rewarded video, Play scrolls the column down on a speed
 * curve, recycling icons from bottom to top, then eases the prize onto the arrow at y = 0, grants
 * it and passes the close hook to the award window, whose close calls
 * UIGameOver.GoMuseumShowAward.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class UISlotMachine : UIWindowBase
{
    //博物馆随机珍品翻牌
    public Image Obj_Item;
    [Space]
    public Transform RootItem;
    //欢迎页
    public GameObject Root_Welcome;
    //翻牌界面
    public GameObject Root_Machine;
    //按钮
    public Button Btn_Video, Btn_Nothanks;

    //下降时间
    public float Duration = 3;
    //上升速度
    public float MoveSpeed = 5;
    //间距
    public float Spacing = 230f;
    //箭头
    public Animation ArrowAnimetion;
    public AnimationCurve SpeedCurve;

    private Image awardItem;
    private MuseumConfig awardConfig;
    //珍品配置
    private Dictionary<Image, MuseumConfig> Dic_Award = new Dictionary<Image, MuseumConfig>();
    //珍品列表
    private List<Image> List_Item = new List<Image>();

    private void Start()
    {
        UIManager.CancleCrossAds();
        Root_Welcome.SetActive(true);
        Root_Machine.SetActive(false);
        for (int i = 0; i < MuseumSetting.Instance.SlotMachineConfigs.Length; i++)
        {
            //如果已经解锁或者已经拥有则不在下一轮抽中范围
            if (MuseumSetting.Instance.SlotMachineConfigs[i].UnlockLevel.Index >= GameData.GetLevelIndex() || (MuseumDataManager.Instance != null && MuseumDataManager.Instance.CheckOwn(MuseumSetting.Instance.SlotMachineConfigs[i].Key)))
            {
                continue;
            }
            Image item = Instantiate(Obj_Item, RootItem);
            item.sprite = Resources.Load<Sprite>(MuseumSetting.Instance.SlotMachineConfigs[i].Icon);
            // Icons are stacked upward one Spacing apart, so with Spacing 230 the first three sit
            // at y 0, 230 and 460.
            item.transform.localPosition = new Vector3(0, Spacing * List_Item.Count);
            List_Item.Add(item);
            Dic_Award.Add(item, MuseumSetting.Instance.SlotMachineConfigs[i]);
        }
        if (List_Item.Count <= 0)
        {
            Close();
            return;
        }

        // With int bounds, Random.Range excludes the upper bound, so any listed icon can be
        // chosen.
        awardItem = List_Item[UnityEngine.Random.Range(0, List_Item.Count)];
        awardConfig = Dic_Award[awardItem];
    }

    public override void Close()
    {
        base.Close();
    }

    [ContextMenu("Do Play")]
    void DoPlay()
    {
        // Stopped first so a second Play does not run alongside the first.
        StopAllCoroutines();
        StartCoroutine(Play());
    }

    IEnumerator Play()
    {
        float time = 0;
        yield return new WaitUntil(() =>
        {
            List_Item.ForEach(x =>
            {
                // Each frame moves every icon by the curve value at the elapsed fraction times
                // MoveSpeed, so the speed is per frame, not per second.
                x.transform.localPosition += Vector3.down * SpeedCurve.Evaluate(time / Duration) * MoveSpeed;
            });
            //上升到一定位置后放到下面 循环动画
            if (List_Item[0].transform.localPosition.y <= -Spacing)
            {
                ArrowAnimetion.Play();
                Image p = List_Item[0];
                List_Item.RemoveAt(0);
                List_Item.Add(p);
                // Once the lowest icon is a full Spacing below the arrow, it moves to the top
                // slot. With 4 icons and Spacing 230, it lands at y 690.
                p.transform.localPosition = new Vector3(0, Spacing * (List_Item.Count - 1));
            }
            time += Time.deltaTime;
            //直到选中珍品移动到箭头位置停止
            return time >= Duration && Mathf.Abs(awardItem.transform.localPosition.y) <= MoveSpeed;
        });

        float downSpeed = MoveSpeed * SpeedCurve.Evaluate(1);
        yield return new WaitUntil(() =>
        {
            var disMove = Mathf.Abs(awardItem.transform.localPosition.y);
            if (downSpeed > 2)
            {
                // While the speed is above 2, it is blended from the end-of-curve speed toward 2
                // by the distance left divided by MoveSpeed. With MoveSpeed 5, a curve end of 1
                // and 3 units left, Lerp(5, 2, 0.6) gives 3.2. Once the speed is at or below 2, it
                // stays fixed.
                downSpeed = Mathf.Lerp(MoveSpeed * SpeedCurve.Evaluate(1), 2, disMove / MoveSpeed);
            }
            // The whole column moves one way, and no further than the award is from the arrow, so it
            // cannot swing past the arrow for ever.
            Vector3 move = (awardItem.transform.localPosition.y > 0 ? Vector3.down : Vector3.up) * Mathf.Min(downSpeed, disMove);
            List_Item.ForEach(x =>
            {
                x.transform.localPosition += move;
            });
            // Finishes once the award, moved, is within 1 unit of the arrow.
            return Mathf.Abs(awardItem.transform.localPosition.y) < 1;
        });

        // The prize is granted and tracked only when a MuseumDataManager exists, but the award
        // window opens either way.
        if (MuseumDataManager.Instance != null)
        {
            MuseumDataManager.Instance.AddItem(awardConfig.Key);
            RenveVanHelper.Track("getExhibit", awardConfig.Key, 2);
        }

        yield return new WaitForSeconds(0.5f);
        // Same hand-off as in the skin unlock window: the hook is cleared before Close and given
        // to UINewAward instead.
        System.Action onClose = OnCloseOpen;
        OnCloseOpen = null;
        Close();
        LevelConfig levelConfig = LevelSetting.Instance.GetLevelByIndex(GameManager.CurrentLevel.Index+1);
        UIManager.Instance.OpenWindow<UINewAward>(EUIName.NewAward, (win) =>
        {
            win.OnCloseOpen = onClose;
            win.OnCloseOpen += () => 
            {
                UIGameOver.GoMuseumShowAward(false, awardConfig, levelConfig);//盲盒无法转盘抽奖
            };
            win.Open(awardItem.sprite, false);
        });
    }

    public void ButtonEvent_Video()
    {
        Common.PlaySoundEffect("Common:button");
        TUtility.Vibrate();
        AdsManager.ShowRewardAds(AdsManager.ERewardVideoType.SlotMachine, null, (bool success) =>
        {
            if (success)
            {
                // Both buttons are hidden so the video cannot be started again mid-spin. A failed
                // video leaves the welcome page as it was.
                Btn_Nothanks.gameObject.SetActive(false);
                Btn_Video.gameObject.SetActive(false);
                Root_Welcome.SetActive(false);
                Root_Machine.SetActive(true);
                StopAllCoroutines();
                StartCoroutine(Play());
            }
        });
    }

    public void ButtonEvent_NoThanks()
    {
        Common.PlaySoundEffect("Common:button");
        TUtility.Vibrate();
        UIManager.ShowCrossAds();
        AdsManager.ShowInsertAds(AdsManager.EInserType.OverNewMuseumSlotNoThanks);
        Close();
    }
}
