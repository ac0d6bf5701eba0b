/*
 * Bridges the game to an Android helper class for real-name identity checks, play-time limits and
 * data wipes. Static methods call into Java through AndroidJavaClass, while the public instance
 * methods receive results and notices and act on them in Unity. Create builds one persistent
 * GameObject carrying this component, which hosts those instance methods and their delay
 * coroutines across scene loads. Authentication callbacks wait in static fields until the matching
 * result method runs them once.
 */
using System;
using UnityEngine;

public class AntiAddictSystem : MonoBehaviour
{

    private static AntiAddictSystem Inst = null;
    /// <summary>
    /// PlayerPrefs key; a stored value of 1 marks a passed identity check, which persists across
    /// sessions.
    /// </summary>
    private const string IsAuthenticationName = "IsAuthenticationName";

    private static Action DoAuthentication_Success;
    private static Action DoAuthentication_Failed;

    public static void Create()
    {
        // Later calls return early, so this path creates at most one instance.
        if (Inst != null) return;

        GameObject go = new GameObject("AntiAddictSystem");
        Inst = go.AddComponent<AntiAddictSystem>();

    }

    private void Awake()
    {
        DontDestroyOnLoad(this.gameObject);
    }

    public static bool IsAuthentication()
    {
        return PlayerPrefs.GetInt(IsAuthenticationName, 0) == 1;
    }

    public static bool IsOpenAuthentication()
    {
        AndroidJavaClass jc = new AndroidJavaClass("com.torvilor.modu.ModuHelper");
        return jc.CallStatic<bool>("isAllowIdAuth");
    }

    public static bool IsOpenWriteOff()
    {
        AndroidJavaClass jc = new AndroidJavaClass("com.torvilor.modu.ModuHelper");
        return jc.CallStatic<bool>("isAllowWriteOff");
    }


    /// <summary>
    /// 实名认证
    /// </summary>
    public static void DoAuthentication(string name,string idNum,Action Success = null,Action Failed = null)
    {
        // An empty name or id fails at once, without contacting Java.
        if (name == string.Empty || idNum == string.Empty) {
            if(Failed != null) {
                Failed();
            }

            return;
        }

        // Builds the JSON by concatenation; for example, name A and idNum 1 give
        // {"name":"A","idNum":"1"}, with the values inserted as given.
        string value = "{";
        value += "\"name\":\""+ name + "\",";
        value += "\"idNum\":\"" + idNum + "\"";

        value += "}";

        // Stored before the Java call so the result methods can run them; a second request made
        // before a result arrives replaces them.
        DoAuthentication_Success = Success;
        DoAuthentication_Failed = Failed;

        AndroidJavaClass jc = new AndroidJavaClass("com.torvilor.modu.ModuHelper");
        jc.CallStatic("doIdAuth", value);
    }

    /// <summary>
    /// 清除游戏数据
    /// </summary>
    public static void ClearData()
    {
        AndroidJavaClass jc = new AndroidJavaClass("com.torvilor.modu.ModuHelper");
        jc.CallStatic("clearData");
    }

    /// <summary>
    /// Deletes every PlayerPrefs key, the authentication flag included, and then quits.
    /// </summary>
    private void ClearDataFinish()
    {
        PlayerPrefs.DeleteAll();
        Application.Quit();
    }

    public void IdAuthSuccess()
    {
        // The flag is saved before the callback runs, so IsAuthentication already returns true
        // inside it.
        PlayerPrefs.SetInt(IsAuthenticationName, 1);
        PlayerPrefs.Save();
        if (DoAuthentication_Success != null) {
            DoAuthentication_Success();
            DoAuthentication_Success = null;
        }
    }

    public void IdAuthFailed()
    {
        if (DoAuthentication_Failed != null)
        {
            DoAuthentication_Failed();
            DoAuthentication_Failed = null;
        }
    }

    public void PlayRestricted()
    {
        StartCoroutine(OpenCertification(UICertification.EType.Timeout));
    }

    /// <summary>
    /// Waits 3.1 s before opening the window, and does nothing if no UIManager exists by then.
    /// </summary>
    System.Collections.IEnumerator OpenCertification(UICertification.EType openType)
    {
        yield return new WaitForSeconds(3.1f);
        if (UIManager.Instance != null)
        {
            UIManager.Instance.OpenWindow<UICertification>(EUIName.Certification, (win)=> {
                win.Open(openType);
            });
        }
    }

    /// <summary>
    /// 未成年人防沉迷
    /// </summary>
    public void JuvenilesAntiAddictNotify()
    {
        StartCoroutine(OpenTips("您是未成年人，已纳入防沉迷系统，每日时长不超过1.5小时"));
    }

    System.Collections.IEnumerator OpenTips(string txt)
    {
        yield return new WaitForSeconds(3.1f);
        if (UIManager.Instance != null)
        {
            UIManager.Instance.CreatFloatingTips(txt);
        }
    }
}
