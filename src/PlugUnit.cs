/*
 * Drives one pull-out plug. A tap, or a drag along its local up axis past a threshold, starts a
 * timed slide of PlugMoveDistance along up. When that slide finishes, the plug is removed, any
 * linked plug is unlocked and GameManager is told. The static LockAllPlug from the base class lets
 * only one plug slide at a time. It is set in UnlockMove and cleared either when the slide ends in
 * DeletCheck or, after hitting another plug, once this plug has slid back to its spawn point.
 * Pointer handlers ignore input while b_IsMove is set or the game is over.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using System.Collections;

public class PlugUnit : PlugUnitBase, IPointerDownHandler, IPointerUpHandler, IPointerClickHandler, IDragHandler, IBeginDragHandler, IEndDragHandler {

    // 组件
    private Animation m_Animation;

    // 状态
    private bool b_IsDrag = false;      // 是否被拖拽
    /// <summary>
    /// Set for the whole of any slide, forward or back; every pointer handler returns early while
    /// it is set.
    /// </summary>
    private bool b_IsMove = false;      // 是否运动
    /// <summary>
    /// Captured in Start; drags are clamped relative to it and a blocked slide returns here.
    /// </summary>
    private Vector3 m_SpawnPos;         // 初始位置
    /// <summary>
    /// Set only in DeletCheck; it makes IsUnlock true and ends the second wait in DoHint.
    /// </summary>
    private bool b_IsDelet = false;     // 是否被销毁

    // 自定义委托方法
    public System.Action OnUnlockMove;  // 当管道解锁移动




    //初始化方法
    private void Start () {
        m_Animation = GetComponent<Animation> ();
        m_SpawnPos = transform.position;
    }



    // 当管道解锁移动
    private void UnlockMove() {
        // The shared lock makes this a no-op while any plug is sliding, including when a drag
        // crosses the threshold.
        if (LockAllPlug) {
            return;
        }
        LockAllPlug = true;
        b_IsMove = true;

        Common.PlaySoundEffect ("Common:plug1");

        // The target lies along the plug's own up axis, so a rotated plug slides the way it faces.
        Vector3 targetPos = transform.position + transform.up * GameSetting.PlugMoveDistance;
        StartCoroutine (LerpToPosition (targetPos, () => {
            DeletCheck ();
        }));

        // Listeners hear of the unlock as the slide starts, before it finishes or is blocked.
        if (OnUnlockMove != null)
            OnUnlockMove ();

        TUtility.Vibrate (1);        // 震动
    }




    // 鼠标按下
    public void OnPointerDown (PointerEventData eventData) {
        if (b_IsMove || GameManager.Instance.IsGameOver)
            return;
        b_IsDrag = true;
        m_Animation.Stop ();
    }




    // 鼠标抬起
    public void OnPointerUp (PointerEventData eventData) {
        if (b_IsMove || GameManager.Instance.IsGameOver)
            return;
        m_Animation.Stop ();
        transform.localScale = Vector3.one;
        b_IsDrag = false;
        // Projects the total screen-space pointer travel since press onto up; e.g. with a
        // threshold of 20, a 30-pixel pull along up unlocks, while the same pull sideways projects
        // to about 0 and does not.
        float dis = Vector2.Dot (eventData.position - eventData.pressPosition, transform.up);
        if (dis > GameSetting.PlugDragThredhold) {
            UnlockMove ();
        }
    }




    // 鼠标点击
    public void OnPointerClick (PointerEventData eventData) {
        if (b_IsMove || GameManager.Instance.IsGameOver)
            return;
        UnlockMove ();
    }




    //  拖拽中
    public void OnDrag (PointerEventData eventData) {
        if (b_IsMove || GameManager.Instance.IsGameOver)
            return;
        // The frame's pointer delta is projected onto up and scaled by Time.deltaTime, so the plug
        // follows the finger only loosely rather than one-to-one.
        float dis = Vector2.Dot (eventData.delta, transform.up);
        transform.position += transform.up * dis * Time.deltaTime;
        // The clamp keeps the plug between spawn and PlugDragLength along up; e.g. with length
        // 0.5, a position 0.7 ahead snaps to 0.5 and one 0.1 behind snaps back to spawn.
        float cur_dis = Vector2.Dot (transform.position - m_SpawnPos, transform.up);
        if (cur_dis < 0f) {
            transform.position = m_SpawnPos;
        } else if (cur_dis >= GameSetting.PlugDragLength) {
            transform.position = m_SpawnPos + transform.up * GameSetting.PlugDragLength;
        }

        // Uses total travel since press, as OnPointerUp does, so a long enough drag unlocks before
        // release.
        dis = Vector2.Dot (eventData.position - eventData.pressPosition, transform.up);
        if (dis > GameSetting.PlugDragThredhold) {
            UnlockMove ();
        }
    }




    // 拖拽开始
    public void OnBeginDrag (PointerEventData eventData) { }
    // 拖拽结束
    public void OnEndDrag (PointerEventData eventData) { }




    // 锁定状态
    public override bool IsUnlock {
        get{
            // A non-key plug never blocks; a key plug counts as unlocked once removed, or after
            // ForceSetUnlock clears IsKey.
            return !IsKey || b_IsDelet;
        }
    }

    // 平滑动态方法
    private IEnumerator LerpToPosition (Vector3 pos, System.Action onOver) {
        // Also set here because the return slide after a collision starts without going through
        // UnlockMove.
        b_IsMove = true;
        Vector3 startPos = transform.position;
        float duration = 0f;
        yield return new WaitUntil (delegate () {
            // Advances by the frame's time, so the slide lasts PlugMoveDuration seconds.
            duration += Time.deltaTime;
            transform.position = Vector3.Lerp (startPos, pos, duration / GameSetting.PlugMoveDuration);
            return duration >= GameSetting.PlugMoveDuration;
        });
        transform.position = pos;
        b_IsMove = false;

        // Runs only after b_IsMove is cleared; a coroutine stopped by StopAllCoroutines never gets
        // here, so a blocked forward slide does not remove the plug.
        if (onOver != null)
            onOver ();
    }




    private void DeletCheck () {
        // Releases the shared lock first so the next plug can be moved.
        LockAllPlug = false;
        b_IsDelet = true;
        // The linked plug loses its key status and so reads as unlocked.
        if (LinkPlug != null)
            LinkPlug.ForceSetUnlock ();
        // Destroy takes effect at frame end, so the GameManager calls below still run on this live
        // object with IsUnlock already true.
        Destroy (gameObject);
        GameManager.Instance.CheckLevelTarget ();
        GameManager.Instance.AddPlugSequence (Index);
    }




    // 碰撞开始
    private void OnCollisionEnter2D (Collision2D collision) {
        // Reaching a Finish-tagged collider removes the plug whether or not it is sliding.
        if (collision.gameObject.CompareTag ("Finish")) {
            DeletCheck ();
            return;
        }
        // Hits with other plugs only matter while sliding; a resting plug ignores them.
        if (!b_IsMove)
            return;

        //--------------------判断特效
        if (collision.rigidbody != null && collision.rigidbody.gameObject.CompareTag ("Plug")) {
            Common.PlaySoundEffect ("Common:plug2");

            m_Animation.Play ("Plug_Shake");

            // Stopping the forward slide also drops its DeletCheck callback; the return slide
            // clears LockAllPlug only on reaching spawn, so no plug can move meanwhile.
            StopAllCoroutines ();
            StartCoroutine (LerpToPosition (m_SpawnPos, delegate () {
                LockAllPlug = false;
            }));

            ParticleSystem ps = Instantiate (Resources.Load<ParticleSystem> ("Particles/huoxing"));
            // Sparks appear at the first contact point and are destroyed after the system's main
            // duration.
            ps.transform.position = collision.contacts[0].point;
            Destroy (ps.gameObject, ps.main.duration);
        }
    }




    // 关卡引导
    public override IEnumerator DoHint () {
        // Waits for any other plug's slide to end, then pulls this one and waits until it is
        // removed.
        yield return new WaitUntil (delegate () { return !LockAllPlug; });
        UnlockMove ();
        yield return new WaitUntil (delegate () { return b_IsDelet; });
        yield return new WaitForSeconds (HintDelay);
    }




    // 设置碰撞体
    private void OnDrawGizmos () {
        if (IsKey) {
            Gizmos.DrawIcon (transform.position, "LevelTarget", false);
        }
        // Runs in the editor too, resizing both colliders to the stick sprite each time gizmos
        // draw.
        Transform stick = transform.Find ("root").Find ("stick");
        if (stick == null)
            return;
        BoxCollider2D bc2d_s = stick.GetComponent<BoxCollider2D> ();
        bc2d_s.size = stick.GetComponent<SpriteRenderer> ().size;
        // Offset down by half the height so the stick collider hangs below the pivot; e.g. height
        // 4 gives offset (0,-2), spanning 0 to -4.
        bc2d_s.offset = Vector2.zero + Vector2.down * bc2d_s.size.y * 0.5f;

        BoxCollider2D bc2d = GetComponent<BoxCollider2D> ();
        // The outer collider is 1.7 wide, 0.96 taller and shifted up 0.48; for stick height 4 that
        // gives size (1.7,4.96) and offset (0,-1.52), spanning -4 to 0.96.
        Vector2 size = bc2d_s.size;
        size.x = 1.7f;
        size.y += 0.96f;
        bc2d.size = size;
        bc2d.offset = bc2d_s.offset + Vector2.up * 0.48f;
    }

    [ContextMenu ("DebugCollider")]
    private void DebugCollider () {
        Transform stick = transform.Find ("root").Find ("stick");
        if (stick == null)
            return;
        BoxCollider2D bc2d_s = stick.GetComponent<BoxCollider2D> ();
        Collider2D ct2d = stick.GetComponent<Collider2D> ();
        // size is the collider's local size while bounds.size is in world space, so they differ
        // under scale or rotation.
        Debug.Log (bc2d_s.size + "==" + bc2d_s.bounds.size);
        Debug.Log (ct2d.bounds.size);
    }
}
