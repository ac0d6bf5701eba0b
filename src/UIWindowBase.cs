/*
 * Base class for windows that UIManager instantiates. On Awake each window sets its own canvas
 * sorting order from the manager's current depth. A window closes by unregistering from the
 * manager, then either destroying itself at once or playing a close animation first. OnCloseOpen
 * runs when the window is destroyed, which lets callers chain work after a window closes.
 */
using DG.Tweening;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(Canvas))]
[RequireComponent(typeof(UnityEngine.UI.GraphicRaycaster))]
[RequireComponent(typeof(CanvasGroup))]
public class UIWindowBase : MonoBehaviour
{
    [SerializeField]
    protected Canvas m_Canvas = null;
    [SerializeField]
    protected CanvasGroup m_CanvasGroup = null;
    public bool IsStaticDepth { get { return m_IsStaticDepth; } }
    public bool IsOnlySelfClose { get { return m_IsOnlySelfClose; } }
    [SerializeField]
    protected bool m_IsStaticDepth = false;
    [SerializeField]
    private string m_CloseClipName;
    [SerializeField]
    private bool m_IsOnlySelfClose = false;
    [SerializeField]
    private bool m_IsIncludeStaticDepth = false;
    public Action OnCloseOpen = null;
    public int Depth {  get { return m_Canvas.sortingOrder; } }
    void Reset()
    {
        BindingInit();
    }

    [ContextMenu("Binding Init")]
    private void BindingInit()
    {
        m_Canvas = gameObject.GetComponent<Canvas>();
        m_CanvasGroup = gameObject.GetComponent<CanvasGroup>();
    }

    protected virtual void Awake()
    {
        m_Canvas.overrideSorting = true;
        // A non-static window sorts 10 above the current depth, or at 50 when the depth is 0 or
        // lower, so with a top window at 60 the new one gets 70. Static-depth windows keep the
        // prefab's sorting order.
        int depth = UIManager.Instance != null ? UIManager.Instance.GetCurrentWindowDepth(m_IsIncludeStaticDepth) : 0;
        if (!m_IsStaticDepth)
        {
            if (depth > 0)
            {
                m_Canvas.sortingOrder = depth + 10;
            }
            else
            {
                m_Canvas.sortingOrder = 50;
            }
        }
    }

    /// <summary>
    /// 關閉介面(UI可以Animation加入關閉動畫 UIManager使用此方法就可播放 使用Destroy就不會)
    /// </summary>
    public virtual void Close()
    {
        // Unregistering first means lookups stop finding this window while its close animation
        // still plays.
        UIManager.Instance.RemoveWindow(this);
        if (!PlayCloseClip())
        DestroyWindow();
    }

    /// <summary>
    /// 關閉介面 方便呼叫
    /// </summary>
    private void DestroyWindow()
    {
        // Destroy takes effect at the end of the frame, so OnCloseOpen still runs while this
        // object is alive.
        Destroy(gameObject);
        if(OnCloseOpen != null)
            OnCloseOpen();
    }

    /// <summary>
    /// 設定是否啟用
    /// </summary>
    public void Active(bool active)
    {
        m_CanvasGroup.alpha = active ? 1 : 0;
    }

    /// <summary>
    /// 播放關閉動畫 檢查是否有動畫且可以播放
    /// </summary>
    private bool PlayCloseClip()
    {
        Animation anim = GetComponent<Animation>();
        if(anim == null || m_CloseClipName == string.Empty || 
            anim.GetClip(m_CloseClipName) == null)
        {
            return false;
        }
        anim.Play(m_CloseClipName);
        // Invoke uses scaled time, so with a time scale of 0 the destroy waits until time resumes.
        Invoke("DestroyWindow", anim.GetClip(m_CloseClipName).length);
        return true;
    }

    /// <summary>
    /// 物件移動後關閉
    /// </summary>
    protected IEnumerator MoveScaleTo(Vector3 pos, Image mask)
    {
        if (mask != null)
        {
            var c = mask.color;
            c.a = 0;
            mask.color = c;
        }

        Vector3 endPos = pos;
        Vector3 startPos = transform.position;
        float duration = 0.5f;
        yield return new WaitWhile(() => 
        {
            // duration counts down from 0.5 s of unscaled time. After 0.25 s the window is halfway
            // along the path at half scale, and Close runs once duration reaches zero.
            transform.position = Vector3.Lerp(startPos, endPos, 1f - (duration / 0.5f));
            transform.localScale = Vector3.one * (duration / 0.5f);
            duration -= Time.unscaledDeltaTime;
            return duration > 0;
        });
        Close();
    }
}
