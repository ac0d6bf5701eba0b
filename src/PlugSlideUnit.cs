/*
 * A sliding plug moves its RootPlug between the two ends of its slot when it is clicked or dragged
 * toward the far end. The shared LockAllPlug flag lets only one plug slide at a time: UnlockMove
 * and DoHint take it, and the MoveTo coroutine releases it on arrival. Each completed slide counts
 * toward UnlockCount and the game's plug sequence. A slide that hits another plug returns to its
 * start without counting. Once the count is reached, the level target is checked 1.5 s later.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;

public class PlugSlideUnit : PlugUnitBase, IPointerClickHandler,IPointerDownHandler,IPointerUpHandler,IDragHandler,IBeginDragHandler, IEndDragHandler
{
    [SerializeField]
    private int UnlockCount = 1;
    [SerializeField]
    private float MoveSpeed = 10;
    [SerializeField]
    private float OffsetRange = 0.7f;
    [Space]
    [SerializeField]
    private bool SetRightSide = false;
    /// <summary>
    /// A plug that is not a key is always unlocked; a key needs UnlockCount counted slides.
    /// </summary>
    public override bool IsUnlock
    {
        get
        {
            return !IsKey || clickCount >= UnlockCount;
        }
    }
    
    [Space]
    public Transform RootPlug;
    public SpriteRenderer SpriteSlide;
    private Animation m_Animation;
    /// <summary>
    /// True when the plug rests at the negative end of the slide axis; the next slide goes to the
    /// other end.
    /// </summary>
    private bool b_IsNowLeft = false;
    /// <summary>
    /// Set when a drag has started a slide, so the click that follows the release is ignored;
    /// cleared on pointer down.
    /// </summary>
    private bool b_IsDragMove = false;
    private bool b_IsMove = false;
    private int clickCount = 0;
    private float moveRange = 1.3f;
    // Use this for initialization
    void Start () {
        m_Animation = GetComponentInChildren<Animation>();
        // Distance from the centre to each end, e.g. a slide sprite 4 units wide with OffsetRange
        // 0.7 gives 1.3.
        moveRange = SpriteSlide.size.x / 2f - OffsetRange;
        Vector2 slideDir = transform.InverseTransformDirection(SpriteSlide.transform.right);
        // The side comes from projecting the plug's local position onto the slide direction in
        // this object's local space.
        b_IsNowLeft = Vector2.Dot(RootPlug.localPosition, slideDir) < 0f;
	}
    public void OnPointerClick(PointerEventData eventData)
    {
        if (b_IsMove || GameManager.Instance.IsGameOver || b_IsDragMove)
        {
            return;
        }
        UnlockMove();
    }
    public void OnPointerDown(PointerEventData eventData)
    {
        b_IsDragMove = false;
    }
    
    public void OnPointerUp(PointerEventData eventData)
    {

    }

    public void OnDrag(PointerEventData eventData)
    {
        if (b_IsMove || GameManager.Instance.IsGameOver)
        {
            return;
        }
        Vector3 forward = SpriteSlide.transform.right;
        // Pointer travel from the press point, signed so that movement toward the far end is
        // positive; dragging the other way never starts a slide.
        float dragDis = Vector2.Dot((eventData.position - eventData.pressPosition), forward * (b_IsNowLeft ? 1 : -1));
        if (dragDis > GameSetting.PlugDragThredhold)
        {
            b_IsDragMove = true;
            UnlockMove();
        }
    }

    public void OnBeginDrag(PointerEventData eventData)
    {
    }

    public void OnEndDrag(PointerEventData eventData)
    {
    }

    /// <summary>
    /// Ignored while any plug holds LockAllPlug. Passing b_IsNowLeft as toRightSide sends the plug
    /// to the opposite end.
    /// </summary>
    void UnlockMove()
    {
        if (LockAllPlug)
        {
            return;
        }
        LockAllPlug = true;
        StopAllCoroutines();
        StartCoroutine(MoveTo(b_IsNowLeft, true));
        Common.PlaySoundEffect("Common:slideplug");
        TUtility.Vibrate(1);
    }
    IEnumerator MoveTo(bool toRightSide, bool addCount = true)
    {
        b_IsMove = true;
        Vector2 dir = transform.InverseTransformDirection(SpriteSlide.transform.right);
        Vector2 targetPos = dir * (toRightSide ? moveRange: -moveRange);
        // Each frame covers a deltaTime*MoveSpeed share of the remaining distance (10 * 0.02 =
        // 20%), so the slide eases out; within 0.05 units it snaps to the end.
        yield return new WaitUntil(() =>
        {
            RootPlug.localPosition = Vector2.Lerp(RootPlug.localPosition, targetPos, Time.deltaTime * MoveSpeed);
            return Vector2.Distance(RootPlug.localPosition, targetPos) < 0.05f;
        });
        RootPlug.localPosition = targetPos;
        // Arrival updates the side and releases the shared lock, even when the move came from a
        // bounce.
        b_IsNowLeft = !toRightSide;
        b_IsMove = false;
        LockAllPlug = false;//true mean can't drag
        if (addCount)
        {
            clickCount++;
            GameManager.Instance.AddPlugSequence();
        }
        // Runs after every arrival, counted or not, once the count has been reached.
        if (clickCount >= UnlockCount)
        {
            yield return new WaitForSeconds(1.5f);
            GameManager.Instance.CheckLevelTarget();
        }
    }


    /// <summary>
    /// Only a moving plug reacts. b_IsNowLeft still holds the starting side, so
    /// MoveTo(!b_IsNowLeft) replaces the interrupted slide and returns the plug to where it began,
    /// uncounted.
    /// </summary>
    private void OnCollisionEnter2D(Collision2D collision)
    {
        if (!b_IsMove)
        {
            return;
        }
        if (collision.rigidbody != null &&
            collision.rigidbody.gameObject.CompareTag("Plug"))
        {
            Common.PlaySoundEffect("Common:plug2");
            m_Animation.Play("Plug_Shake");
            StopAllCoroutines();
            StartCoroutine(MoveTo(!b_IsNowLeft, false));

            ParticleSystem particle = Instantiate(Resources.Load<ParticleSystem>("Particles/huoxing"));
            particle.transform.position = collision.contacts[0].point;
            Destroy(particle.gameObject, particle.main.duration);
        }
    }
    /// <summary>
    /// Waits until no plug holds LockAllPlug. The nested MoveTo releases the lock on arrival, and
    /// the hint then pauses for HintDelay.
    /// </summary>
    public override IEnumerator DoHint()
    {
        yield return new WaitUntil(() =>
        {
            return !LockAllPlug;
        });
        // Hints move the plug for real and count the move, holding the shared lock as UnlockMove does.
        LockAllPlug = true;
        yield return StartCoroutine(MoveTo(b_IsNowLeft));
        yield return new WaitForSeconds(HintDelay);
    }
    

    private void OnDrawGizmos()
    {
        if(IsKey)
        {
            Gizmos.DrawIcon(transform.position, "LevelTarget", false);
        }
        // Outside play mode, places the plug at the end chosen by SetRightSide so the editor shows
        // its start. The collider fitting below runs in play mode too.
        if (!Application.isPlaying)
        {
            float uiOffset = (SpriteSlide.size.x / 2f - OffsetRange) * (SetRightSide ? 1 : -1);
            RootPlug.localPosition = transform.InverseTransformDirection(SpriteSlide.transform.right) * uiOffset;
        }

        Transform stickRoot = RootPlug.Find("root").Find("stick");
        if (stickRoot == null)
            return;

        // The stick collider takes its sprite's size and is shifted down by half its height, so it
        // hangs below the stick's pivot.
        BoxCollider2D stickCollider = stickRoot.GetComponent<BoxCollider2D>();
        stickCollider.size = stickRoot.GetComponent<SpriteRenderer>().size;
        stickCollider.offset = Vector2.zero + Vector2.down * stickCollider.size.y * 0.5f;

        BoxCollider2D rootCollider = RootPlug.GetComponent<BoxCollider2D>();
        Vector2 plugRootSize = stickCollider.size;
        plugRootSize.x = 1.7f; //mainCollider的宽设置为1.7
        // The main collider adds 0.96 to the stick height and is raised by 0.48, half of that, so
        // the extra height sits above the stick; it is also shifted by the root's local position.
        plugRootSize.y += 0.96f;
        rootCollider.size = plugRootSize;
        rootCollider.offset = stickCollider.offset + Vector2.up * 0.48f + (Vector2)RootPlug.Find("root").localPosition;
    }
}
