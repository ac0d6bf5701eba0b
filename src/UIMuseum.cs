/*
 * Runs the museum screen: it keeps three item cards on screen, refills them from a queue of
 * unowned normal exhibits, and creates unlock buttons for black-market exhibits. Start builds the
 * queue and the first three cards, while AddShow and AddShowButtonUnlock run timed coroutines that
 * slide the cards and hide the bottom panel while an exhibit is shown in the scene. IsAddOver is
 * false while either add sequence runs, and the coroutines set it back to true when they finish.
 * The static VideoItemIndex stays set across window instances, so the same card slot keeps the
 * video offer until ResetVideoItemIndex clears it.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;

public class UIMuseum : UIWindowBase {

    public float MoveInterval = 0.15f;
    public float MoveSpeed = 1f;

    public PartMuseumItem Obj_Item;
    public PartMuseumButtonUnlock Obj_ButtonUnlock;

    private List<PartMuseumItem> List_Item = new List<PartMuseumItem>();
    /// <summary>
    /// Unowned normal exhibits waiting for a card, in scene order; a null card is made once it runs
    /// out.
    /// </summary>
    private Queue<MuseumItemUnit> Queue_Show = new Queue<MuseumItemUnit>();
    private List<PartMuseumButtonUnlock> List_ButtonUnlcok = new List<PartMuseumButtonUnlock>();

    [Space]
    public Transform RootItem;
    public RectTransform RootButtonUnlock;
    public Animation AnimeBottom;

    public Button Btn_Out;
    public Button Btn_In;
    public Button Btn_Main;
    public Button Btn_NextLevel;

    public PlayerInfoItem m_PlayerInfo;

    public static UIMuseum Instance { get; private set; }
    public bool IsAddOver { get; private set; }

    protected override void Awake()
    {
        base.Awake();

        Instance = this;
        IsAddOver = true;
    }

    void Start()
    {
        // Only black-market exhibits that are unlocked below the current level, not owned, and
        // have a ShowButtonRoot get an unlock button.
        for (int i = 0; i < MuseumSceneManager.Instance.Units.Count; i++)
        {
            MuseumItemUnit sceneItem = MuseumSceneManager.Instance.Units[i];
            if (sceneItem.m_Config.Type == MuseumConfig.ItemType.Normal)
            {
                if (!MuseumDataManager.Instance.CheckOwn(sceneItem.m_Config.Key))
                {
                    Queue_Show.Enqueue(sceneItem);
                }
            }
            else if (sceneItem.m_Config.Type == MuseumConfig.ItemType.BlackMarket && sceneItem.m_Config.UnlockLevel.Index < GameData.GetLevelIndex() &&
                !MuseumDataManager.Instance.CheckOwn(sceneItem.m_Config.Key) && sceneItem.ShowButtonRoot != null)
            {
                PartMuseumButtonUnlock item = GameObject.Instantiate(Obj_ButtonUnlock, RootButtonUnlock);
                item.Init(sceneItem);
                List_ButtonUnlcok.Add(item);
            }
        }
        // The three card slots sit at x = -480, 0 and 480.
        for (int i = 0; i < 3; i++)
        {
            PartMuseumItem item = GameObject.Instantiate(Obj_Item, RootItem);
            item.Init(Queue_Show.Count > 0 ? Queue_Show.Dequeue() : null);
            item.transform.localPosition = new Vector3(-480 + 480 * i, 0, 0);
            List_Item.Add(item);
        }

        // Reapplies the video offer to the slot chosen by an earlier AddShow, since the index is
        // static and outlives the window.
        if (VideoItemIndex != null)
        {
            SetVideoItem(List_Item[VideoItemIndex.Value]);
        }

        m_PlayerInfo = UIManager.CreatPlayerInfoItem(transform);

        if (MuseumSceneManager.NextLevelConfig != null)
        {
            Btn_Main.gameObject.SetActive(false);
            Btn_NextLevel.gameObject.SetActive(true);
        }
        else
        {
            Btn_Main.gameObject.SetActive(true);
            Btn_NextLevel.gameObject.SetActive(false);
        }
        Btn_Out.gameObject.SetActive(true);
        Btn_In.gameObject.SetActive(false);

        // On the first museum visit the window is hidden and takes no input until the camera intro
        // in FirstShowMuseum has played.
        if (PlayerPrefs.GetInt("_FirstShowMuseum_", 0) == 0)
        {
            PlayerPrefs.SetInt("_FirstShowMuseum_", 1);
            PlayerPrefs.Save();

            GetComponent<Animation>().Stop();
            m_CanvasGroup.alpha = 0;
            m_CanvasGroup.blocksRaycasts = false;
            StartCoroutine(FirstShowMuseum());
        }

        // A normal start with an award key hides the bottom panel after 0.5 s, with no exhibit to
        // show.
        if (MuseumSceneManager.StartType == MuseumSceneManager.EStartMode.Normal && !string.IsNullOrEmpty(MuseumSceneManager.ShowAwardKey))
        {
            StartCoroutine(AddMotionHideBottom(0.5f, null));
        }
    }

    IEnumerator FirstShowMuseum()
    {
        yield return MuseumSceneManager.Instance.FirstShowCameraMotion();
        GetComponent<Animation>().Play();
        m_CanvasGroup.blocksRaycasts = true;
    }

    void Update()
    {
    }

    public void UpdateItemPriceState()
    {
        List_Item.ForEach(x => x.UpdateState());
        List_ButtonUnlcok.ForEach(x => x.UpdatePriceState());
    }

    /// <summary>
    /// Slot index 0, 1 or 2 for the video card; null until the first AddShow picks one.
    /// </summary>
    private static int? VideoItemIndex;
    public PartMuseumItem VideoItem;
    public void ResetVideoItemIndex()
    {
        VideoItemIndex = null;
    }

    public void RemoveItem(PartMuseumItem item)
    {
        List_Item.Remove(item);
    }
    void SetVideoItem(PartMuseumItem item)
    {
        VideoItem = item;
        VideoItem.SetVideo();
    }
    /// <summary>
    /// Removes and destroys the pressed unlock button, then shows its exhibit through the
    /// bottom-panel sequence and refreshes all prices.
    /// </summary>
    public void AddShowButtonUnlock(float delay, PartMuseumButtonUnlock buttonUnlcok)
    {
        IsAddOver = false;
        List_ButtonUnlcok.Remove(buttonUnlcok);
        StartCoroutine(AddMotionHideBottom(delay, buttonUnlcok.m_Unit));
        Destroy(buttonUnlcok.gameObject);
        UpdateItemPriceState();
    }

    public void AddShow(float delay, MuseumItemUnit showSceneItem)
    {
        IsAddOver = false;

        if (VideoItemIndex == null)
        {
            // Random.Range with ints excludes the top value, so this gives 0, 1 or 2; slots 0 and
            // 1 already exist, and slot 2 is handed over in AddShowMotion when the new card is
            // made.
            VideoItemIndex = Random.Range(0, 3);

            if (VideoItemIndex == 0 || VideoItemIndex == 1)
            {
                SetVideoItem(List_Item[VideoItemIndex.Value]);
            }
        }

        StartCoroutine(AddShowMotion(delay));
        StartCoroutine(AddMotionHideBottom(delay, showSceneItem));
    }

    IEnumerator AddShowMotion(float delay)
    {
        yield return new WaitForSeconds(delay);

        // Each card moves to its slot by list index; if a card was removed, the remaining two
        // shift left to -480 and 0, one every MoveInterval seconds.
        for (int i = 0; i < List_Item.Count; i++)
        {
            List_Item[i].MoveTo(new Vector3(-480 + 480 * i, 0, 0), MoveSpeed);
            yield return new WaitForSeconds(MoveInterval);
        }

        // The new card enters from x = 1000 and slides into the third slot at 480.
        PartMuseumItem item = GameObject.Instantiate(Obj_Item, RootItem);
        item.Init(Queue_Show.Count > 0 ? Queue_Show.Dequeue() : null);
        item.transform.localPosition = new Vector3(1000, 0, 0);
        item.MoveTo(new Vector3(480, 0, 0), MoveSpeed);
        List_Item.Add(item);

        if (VideoItemIndex == 2 && VideoItemIndex != null && VideoItem == null)
        {
            SetVideoItem(item);
        }

        IsAddOver = true;
    }
    /// <summary>
    /// Closes the bottom panel, shows the exhibit in the scene, and waits 1.5 s; it reopens the
    /// panel only if Btn_In is still showing, so a panel the player opened in the meantime is left
    /// alone.
    /// </summary>
    IEnumerator AddMotionHideBottom(float delay, MuseumItemUnit sceneItem)
    {
        yield return new WaitForSeconds(delay);

        yield return StartCoroutine(OpenItemRoot(false));

        if (sceneItem != null)
        {
            sceneItem.Show();
        }

        yield return new WaitForSeconds(1.5f);

        if (Btn_In.gameObject.activeSelf)
        {
            yield return StartCoroutine(OpenItemRoot(true));
        }

        IsAddOver = true;
    }
    bool b_IsMove;
    /// <summary>
    /// Plays the open or close animation, waits the 0.5 s it is given, then shows Btn_Out when open
    /// and Btn_In when closed.
    /// </summary>
    public IEnumerator OpenItemRoot(bool open)
    {
        b_IsMove = true;
        AnimeBottom.Play(open ? "UIMuseum_Bottom_Open" : "UIMuseum_Bottom_Close");
        yield return new WaitForSeconds(0.5f);
        b_IsMove = false;
        Btn_Out.gameObject.SetActive(open);
        Btn_In.gameObject.SetActive(!open);
    }
    public override void Close()
    {
        base.Close();
    }

    public void ButtonEvent_Main() {
		Common.PlaySoundEffect ("Common:button");
		TUtility.Vibrate (1);
		UIManager.Instance.ReturnMainMenu (null);
	}
    public void ButtonEvent_Out() {
		Common.PlaySoundEffect ("Common:button");
		TUtility.Vibrate (1);
		StartCoroutine (OpenItemRoot (false));
	}
    public void ButtonEvent_In() {
		Common.PlaySoundEffect ("Common:button");
		TUtility.Vibrate (1);
		StartCoroutine (OpenItemRoot (true));
	}
    public void ButtonEvent_NextLevel() {
        Common.PlaySoundEffect("Common:button");
        TUtility.Vibrate(1);
        // From level index 2 upward, moving on with no network opens the warning window instead.
        if (GameData.GetLevelIndex() >= 2 && Application.internetReachability == NetworkReachability.NotReachable)
        {
            UIManager.Instance.OpenWindow<UINetWarning>(EUIName.NetWarning);
            return;
        }
        // MuseumNextLevel is one of the start types for which UIPreloading.OpenLevel plays the
        // level's opening cutscene.
        UIGamePlay.LevelStartType = EMTLevelStartType.MuseumNextLevel;
        UIManager.Instance.OpenWindow<UIPreloading>(EUIName.Preloading, (UIPreloading win) => { win.OpenLevel(MuseumSceneManager.NextLevelConfig); });
    }
}
