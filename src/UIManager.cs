/*
 * Persistent singleton that owns the UI windows. It instantiates window prefabs by enum name under
 * one root, keeps them in List_Window in opening order, and on each scene load closes windows and
 * opens the scene's starting window. That order drives stacking, because UIWindowBase reads
 * GetCurrentWindowDepth while it is being instantiated. GDPR consent windows, the warning button
 * and cross-promotion ads are coordinated here, so ads are hidden while consent UI is up and shown
 * again when it closes. Purchase restoration runs after every scene load.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using System.Collections;
using Facebook.Unity;
using System.Collections.Generic;
using System.IO;
using System;

public class UIManager : MonoBehaviour
{
    public static UIManager Instance { get; private set; }
    public bool IsPad { get; private set; }
    
    public Canvas m_Canvas = null;
    public Camera m_Camera = null;
    public RectTransform m_CanvasRect = null;
    public RectTransform m_RootWindow = null;
    public RectTransform m_RootOther = null;
    public RectTransform m_CrossPromoView = null;
    public RectTransform m_CrossPromoView_Garveren = null;
    [HeaderAttribute("Properties")]
    public UGUIEvent m_EventTrigger = null;
    public GameObject Root_FPS = null;
    public GameObject Root_XHead = null;
    public Button Btn_GDPRWarning = null;
    private int m_ScreenWidth = 0;
    private int m_ScreenHeigh = 0;
    public const int IPHONEX_OFFSET = -107;
    private Action OnGameSceneLoaded = null;
    /// <summary>
    /// Windows in the order they were opened, with the last entry treated as the top window.
    /// Closing windows remove themselves through RemoveWindow.
    /// </summary>
    private List<UIWindowBase> List_Window = new List<UIWindowBase>();

    void Awake()
    {
        // A later manager destroys itself here, so only the first one holds the sceneLoaded
        // subscription.
        if (Instance != null)
        {
            Destroy(gameObject);
            return;
        }
        else
        {
            DontDestroyOnLoad(gameObject);
            SceneManager.sceneLoaded += OnSceneLoaded;
            Instance = this;

            // Screen diagonal in inches from pixel size over DPI. For example, 2048 by 1536 at 264
            // dpi gives 2560 / 264 ≈ 9.7, so the device counts as a pad.
            float screenLengthInches = Mathf.Sqrt(
                Screen.width * Screen.width +
                Screen.height * Screen.height) /
                Screen.dpi;

            if (screenLengthInches >= 7f)
            {
                IsPad = true;
            }
            else
            {
                IsPad = false;
            }
            // On notch devices the window root's top edge is pulled down by IPHONEX_OFFSET units,
            // and the other root copies the same inset.
            m_RootWindow.offsetMax = WJUtils.IsAndroidNotchSupport() ? new Vector2(0, IPHONEX_OFFSET) : Vector2.zero;
            m_RootOther.offsetMax = m_RootWindow.offsetMax;
            Root_FPS.SetActive(GameSetting.ShowFPS);
        }
    }

    private void ApplySafeArea(Rect r)
    {
        // Converts a pixel safe area to normalized anchors. On a 1125 by 2436 screen, a rect at
        // (0, 102) sized 1125 by 2202 gives anchorMin (0, 0.042) and anchorMax (1, 0.946).
        Vector2 anchorMin = r.position;
        Vector2 anchorMax = r.position + r.size;
        anchorMin.x /= Screen.width;
        anchorMin.y /= Screen.height;
        anchorMax.x /= Screen.width;
        anchorMax.y /= Screen.height;
        m_RootWindow.anchorMin = anchorMin;
        m_RootWindow.anchorMax = anchorMax;
        Debug.LogFormat("===New safe area applied to {0}: x={1}, y={2}, w={3}, h={4} on full extents w={5}, h={6}",
            name, r.x, r.y, r.width, r.height, Screen.width, Screen.height);
    }

    void Start ()
    {
    }

    private void OnSceneLoaded(Scene scene, LoadSceneMode mode)
    {
        Resources.UnloadUnusedAssets();
        Common.PlayBackground("Common:bg");
        switch (SceneManager.GetActiveScene().name)
        {
            case "ApplicationScene":
                {
                    CloseAllWindow();
                    OpenWindow<UILaunchLoading>(EUIName.LaunchLoading, null);
                }
                break;
            case "CutScene":
                {
                    CloseAllWindow();
                    CheckShowGDPRWarning();
                }
                break;
            case "GameScene":
                {
                    CloseAllWindow();
                    // A callback stored by ReturnMainMenu replaces the default main menu for this
                    // one load. It is then cleared, so later loads fall back to the main menu.
                    if (OnGameSceneLoaded != null)
                    {
                        OnGameSceneLoaded();
                        OnGameSceneLoaded = null;
                    }
                    else
                        OpenWindow<UIMainMenu>(EUIName.MainMenu, null);
                }
                break;
            case "MuseumScene":
                {
                    // The museum windows need MuseumSceneManager to be ready, so closing and
                    // opening happen in a coroutine.
                    StartCoroutine(WaitMuseumInit());
                }
                break;
            default:
                {
                    CloseAllWindow();
                    OpenWindow<UIGamePlay>(EUIName.GamePlay, null);
                }
                break;
        }
        CheckIapRestore();
    }

    public void ReturnMainMenu(Action _onGameSceneLoaded = null)
    {
        // The callback must be stored before the load, because OnSceneLoaded consumes it.
        // CloseAllWindow closes this preloading window when GameScene loads, unless the window is
        // flagged to close only itself.
        OnGameSceneLoaded = _onGameSceneLoaded;
        OpenWindow<UIPreloading>(EUIName.Preloading, null);
        SceneManager.LoadScene("GameScene");
    }

    private IEnumerator WaitMuseumInit()
    {
        yield return new WaitUntil(() => { return MuseumSceneManager.Instance != null && MuseumSceneManager.Instance.IsInitOver; });
        CloseAllWindow();
        // A start mode without a case opens no window after the existing ones are closed.
        switch (MuseumSceneManager.StartType)
        {
            case MuseumSceneManager.EStartMode.Normal:
                OpenWindow<UIMuseum>(EUIName.Museum, null);
                break;
            case MuseumSceneManager.EStartMode.Interview:
                OpenWindow<UIMuseumInterview>(EUIName.MuseumInterview, null);
                break;
            case MuseumSceneManager.EStartMode.Tourist:
                OpenWindow<UIMuseumTourist>(EUIName.MuseumTourist, null);
                break;
        }
    }

    /// <summary>
    /// 打開介面
    /// </summary>
    public void OpenWindow<T>(EUIName name, Action<T> openEvent = null) where T : UIWindowBase
    {
        // Both the prefab path and the GameObject name come from the enum name, and the lookups by
        // name depend on that. The window's Awake runs inside Instantiate, before the Add below,
        // so its depth is computed only from the windows already open.
        UIWindowBase win = Instantiate(Resources.Load<UIWindowBase>("UI/" + name.ToString()), m_RootWindow);
        win.name = name.ToString();
        win.transform.localPosition = Vector3.zero;
        win.transform.SetAsLastSibling();
        List_Window.Add(win);
        if (openEvent != null)
            openEvent(win as T);
    }

    public void RemoveWindow(UIWindowBase win)
    {
        List_Window.Remove(win);
    }

    /// <summary>
    /// 取得介面上正在打開的某個介面
    /// </summary>
    public T GetOpenWindow<T>(EUIName name) where T : UIWindowBase
    {
        // Returns the earliest-opened window with that name. Returns null when none matches or
        // when the match is not a T.
        UIWindowBase window = List_Window.Find(x => x.gameObject.name == name.ToString());
        if (window != null)
            return window as T;
        return null;
    }

    /// <summary>
    /// includeStaticDepth 是否包含不啟用使用 depth 的元件
    /// </summary>
    public int GetCurrentWindowDepth(bool includeStaticDepth = false)
    {
        if (List_Window.Count > 0)
        {
            // With includeStaticDepth, this returns the highest sorting order among all windows,
            // never below 0. Otherwise it returns the order of the newest non-static window. For a
            // window at 50 followed by a static one at 100, the results are 100 and 50.
            if (includeStaticDepth)
            {
                int depth = 0;
                for (int i = List_Window.Count - 1; i >= 0; i--)
                {
                    if(List_Window[i].Depth > depth)
                        depth = List_Window[i].Depth;
                }
                return depth;
            }
            else
            {
                for (int i = List_Window.Count - 1; i >= 0; i--)
                {
                    if (!List_Window[i].IsStaticDepth)
                        return List_Window[i].Depth;
                }
                return 0;
            }
        }
        return 0;
    }

    public bool CheckTopWindow(EUIName win)
    {
        if (List_Window.Count <= 0) return false;
        // The top window's GameObject name must parse as an EUIName, or Enum.Parse throws.
        return (EUIName)Enum.Parse(typeof(EUIName), List_Window[List_Window.Count - 1].gameObject.name) == win ? true : false;
    }

    /// <summary>
    /// 關閉全部介面
    /// </summary>
    public void CloseAllWindow()
    {
        // The loop iterates over a copy because Close also removes the window from List_Window.
        // The GDPR tips window and windows that close only themselves stay open.
        var _list = List_Window.ToArray();
        for (int i = 0; i < _list.Length; i++)
        {
            if (_list[i].gameObject.name == EUIName.GDPRTips.ToString() || _list[i].IsOnlySelfClose) continue;
            _list[i].Close();
            List_Window.Remove(_list[i]);
        }
    }

    public void LogWinCount()
    {
        Debug.Log("---> Log Win Count: " + List_Window.Count);
    }

    /// <summary>
    /// 顯示或隱藏全部介面
    /// </summary>
    public void ActiveAllWindow(bool active)
    {
        // Only alpha changes. The CanvasGroup's interactable and raycast settings are left
        // untouched.
        List_Window.ForEach(x => x.Active(active));
    }

    /// <summary>
    /// 關閉介面
    /// </summary>
    public void CloseWindow<T>(EUIName name) where T : UIWindowBase
    {
        T win = GetOpenWindow<T>(name);
        if (win != null)
            win.SendMessage("Close");
    }

    /// <summary>
    /// 創建飄浮文字
    /// </summary>
    public void CreatFloatingTips(string txt, Sprite icon = null, Vector3? position = null, float scale = 1f)
    {
        OpenWindow<UIFloatingTips>(EUIName.FloatingTips, (win) =>
        {
            win.Open(txt);
        });
    }

    /// <summary>
    /// 創建玩家資訊
    /// </summary>
    public static PlayerInfoItem CreatPlayerInfoItem(Transform parent)
    {
        // Created under the given parent but not added to List_Window, so window lookups and
        // CloseAllWindow never see it.
        return Instantiate(Resources.Load<PlayerInfoItem>("UI/Unit/PlayerInfo"), parent);
    }
    
    /// <summary>
    /// GDPR確認後執行
    /// </summary>
    public IEnumerator GDPRWaitOpen(Action onCloseGDPR)
    {
        yield return new WaitUntil(() => ApplicationScene.GetGDPRFinish);
        // With the test flag set, the coroutine stops here and onCloseGDPR is never invoked.
        if (GameSetting.Test_UIManagerNotLoad) yield break;
        Common.PlayBackground("Common:bg");
        // The consent window opens for an EU user who is not yet verified, or whenever ad or
        // analytics consent is off. Verification is recorded before opening, so afterwards only
        // missing consent reopens it. Otherwise the callback runs at once.
        if ((GameData.GetGDPR_EUUser() && !GameData.GetGDPR_Verify()) || !GameData.GetGDPR_ADS() || !GameData.GetGDPR_Analytics())
        {
            if (!GameData.GetGDPR_Verify())
            {
                GameData.SetGDPR_Verify(true);
            }
            OpenGDPRWin(0, onCloseGDPR);
        }
        else
        {
            if (onCloseGDPR != null)
            {
                onCloseGDPR();
            }
        }
    }

    /// <summary>
    /// GDPR Warning Button Click Event 
    /// </summary>
    public void ButtonEvent_WarningGDPR(int page)
    {
        Common.PlaySoundEffect("Common:button");
        TUtility.Vibrate(1);
        OpenGDPRWin(page);
    }

    /// <summary>
    /// 開啟GDPR訊息視窗
    /// </summary>
    public void OpenGDPRWin(int page, Action onClose = null)
    {
        // Ads, the tips window and the warning button are removed first, so nothing overlays the
        // consent window.
        CancleCrossAds();
        CloseWindow<UIGDPRTips>(EUIName.GDPRTips);
        Btn_GDPRWarning.gameObject.SetActive(false);
        OpenWindow<UIGDPR>(EUIName.GDPR, (win) => 
        {
            // This runs from DestroyWindow after Close has taken the GDPR window out of the list.
            // That lets ShowCrossAds pass its GDPR check and lets the main menu be the top window
            // again.
            win.OnCloseOpen = () => 
            {
                if (onClose != null)
                    onClose();
                var mainMenu = GetOpenWindow<UIMainMenu>(EUIName.MainMenu);
                if (mainMenu != null && CheckTopWindow(EUIName.MainMenu))
                    ShowCrossAds();
                GDPRTipsCheckShow();
            };
            win.Open(page);
        });
    }

    public bool GDPRTipsCheckShow()
    {
        // Returns true only when it opened the tips window: none was already open, no gameplay
        // window is open, the user is in the EU, and ad or analytics consent is missing.
        if (GetOpenWindow<UIGDPRTips>(EUIName.GDPRTips) == null  &&
            GetOpenWindow<UIGamePlay>(EUIName.GamePlay) == null &&
            GameData.GetGDPR_EUUser())
        {
            if (GameData.GetGDPR_ADS() == false || GameData.GetGDPR_Analytics() == false)
            {
                OpenWindow<UIGDPRTips>(EUIName.GDPRTips, null);
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// 檢查是否要顯示GDPR觸發按鈕
    /// </summary>
    public void CheckShowGDPRWarning()
    {
        if (GetOpenWindow<UIGamePlay>(EUIName.GamePlay) != null || SceneManager.GetActiveScene().name == "CutScene")
            Btn_GDPRWarning.gameObject.SetActive(false);
        else
            Btn_GDPRWarning.gameObject.SetActive(GameData.GetGDPR_EUUser() && (!GameData.GetGDPR_ADS() || !GameData.GetGDPR_Analytics()));
    }

    /// <summary>
    /// FB InitCallBack 登入後回報
    /// </summary>
    public void LoginEventTrack()
    {
        // Restarting the coroutine keeps at most one waiting, so repeated calls send a single
        // login event once Facebook is initialized.
        if (Co_WaitSendLoing != null)
            StopCoroutine(Co_WaitSendLoing);
        Co_WaitSendLoing = StartCoroutine(WaitSendLoginEventTrack());
    }

    /// <summary>
    /// 等待FB初始化後回報
    /// </summary>
    private Coroutine Co_WaitSendLoing = null;
    private IEnumerator WaitSendLoginEventTrack()
    {
        Debug.Log("===Wait FB Init");
        yield return new WaitUntil(() => FB.IsInitialized);
        Debug.Log("===Finish FB Init Track Login");
        GameData.Track_AF_Login();
    }

    public static void ShowCrossAds()
    {
        var win = Instance.GetOpenWindow<UIGDPR>(EUIName.GDPR);
        if (win != null)
        {
            return;
        }
        if (!GameData.GetNoAds() && CrossPromoView._instance != null)
        {
            // Polls ShowCrossPromoView every second, after a one-second delay, until the view is
            // ready.
            Instance.InvokeRepeating("ShowCrossPromoView", 1f, 1f);
        }
    }

    public static void CancleCrossAds()
    {
        if (Instance.IsInvoking("ShowCrossPromoView"))
            Instance.CancelInvoke("ShowCrossPromoView");
        if(CrossPromoView._instance != null)
            CrossPromoView._instance.Hide(false);
    }

    private void ShowCrossPromoView()
    {
        if (!CrossPromoView._instance.IsReady())
        {
            Debug.Log("####Cross Promo View Not Ready");
            return;
        }
        // Polling stops once the view is ready. The size is scaled to pixels by the canvas scale
        // factor, the position is mapped to viewport coordinates through the UI camera, and the z
        // rotation is passed negated.
        CancelInvoke("ShowCrossPromoView");
        float width = m_CrossPromoView.sizeDelta.x * Instance.m_Canvas.scaleFactor;
        float height = m_CrossPromoView.sizeDelta.y * Instance.m_Canvas.scaleFactor;
        Vector3 pos = Instance.m_Camera.WorldToViewportPoint(m_CrossPromoView.position);
        CrossPromoView._instance.Show(pos.x, pos.y, width, height, -m_CrossPromoView.localEulerAngles.z, false, string.Empty);
    }

    /// <summary>
    /// 此處請注意 可能主選單檢查過 但是UIGamePlay還在加載 會漏掉Unity內購Restore處理
    /// </summary>
    public static void CheckIapRestore()
    {
        // Each product is restored only while its local flag is unset. The bundle products share
        // one flag, so once that flag is set none of them is checked.
        if (!GameData.GetNoAds() && IapManager.IsSkuPuchased("st20200616phonoads"))
        {
            UISetting.CheckIapRestore("st20200616phonoads");
        }
        if (!GameData.GetBuyBundle())
        {
            if (IapManager.IsSkuPuchased("st20200924phobundle299"))
            {
                UISetting.CheckIapRestore("st20200924phobundle299");
            }
            if (IapManager.IsSkuPuchased("st20200924phobundle499"))
            {
                UISetting.CheckIapRestore("st20200924phobundle499");
            }
            if (IapManager.IsSkuPuchased("st20201013phoallinonebundle699"))
            {
                UISetting.CheckIapRestore("st20201013phoallinonebundle699");
            }
            if (IapManager.IsSkuPuchased("st20201014phoallinonebundle499"))
            {
                UISetting.CheckIapRestore("st20201014phoallinonebundle499");
            }
        }
    }

    public static void GameShare()
    {
        // The share icon is written to persistent storage once and reused afterwards. The format
        // string's {0} is filled with 0.
        string iconpath = Application.persistentDataPath + "/_ShareIcon.png";
        if (!File.Exists(iconpath))
        {
            var icon = Resources.Load<Texture2D>("ShareIcon");
            File.WriteAllBytes(iconpath, icon.EncodeToPNG());
            Resources.UnloadAsset(icon);
        }
        NCUtils.ShareMore(string.Format(LocalizationSetting.Instance.GetString("1005"), 0), "market://details?id=com.example.puzzlegame", iconpath);
    }
}
