/*
 * Extinguisher that goes off once a plug is pulled out of its trigger and stays out. A plug inside
 * keeps b_CaneOpen false each physics step; on exit the unit counts as finished and, after 0.2 s,
 * CheckOpen opens it only if no plug has come back in. Close runs two seconds later, hides the
 * spray and, for a key unit, asks the GameManager to re-check level targets.
 */
using UnityEngine;
/// <summary>
/// 灭火装置
/// </summary>
public class FireExtinguisherUnit : MonoBehaviour, ILevelTarget
{
    public bool IsUnlock
    {
        get
        {
            // A non-key unit never blocks level completion; a key one unlocks as soon as a plug
            // has left, even if the opening was then cancelled.
            return !IsKey || b_IsFinish;
        }
    }
    public bool IsLevelKey
    {
        get
        {
            return IsKey;
        }
    }

    [SerializeField]
    private bool IsKey;
    private Animator m_Animator;
    private bool b_IsFinish;
    private bool b_CaneOpen = true;
    private void Start()
    {
        m_Animator = GetComponentInChildren<Animator>();
    }
    private void OnTriggerStay2D(Collider2D collision)
    {
        if (collision.attachedRigidbody == null)
            return;
        if(collision.attachedRigidbody.gameObject.CompareTag("Plug"))
        {
            b_CaneOpen = false;
        }
    }
    private void OnTriggerExit2D(Collider2D collision)
    {
        if (collision.attachedRigidbody == null)
            return;
        if (collision.attachedRigidbody.gameObject.CompareTag("Plug"))
        {
            b_IsFinish = true;
            b_CaneOpen = true;
            Invoke("CheckOpen", 0.2f);
        }
    }
    private void CheckOpen()
    {
        if(b_CaneOpen)
        {
            Common.PlaySoundEffect("Common:extinguisher");
            m_Animator.SetTrigger("open");
            ReactivityTrigger.TriggerReact(ReactivityTrigger.EReact.Happy);
            Invoke("Close", 2);
        }
    }
    private void Close()
    {
        ParticleSystem ps = GetComponentInChildren<ParticleSystem>();
        if (ps != null)
            ps.gameObject.SetActive(false);
        m_Animator.SetTrigger("close");
        if (IsKey)
        {
            GameManager.Instance.CheckLevelTarget();
        }
    }

    private void OnDrawGizmos()
    {
        if(IsKey)
            Gizmos.DrawIcon(transform.position, "LevelTarget", false);
    }
}
