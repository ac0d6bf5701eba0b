/*
 * Drives an enemy that looks left and right for a target, runs toward it, and dies in one of four
 * ways when it touches a hazard. Awake builds the ray mask and Start caches components and fills
 * the target tag list, so Update and CompareObjectTag depend on both having run. Update steers
 * through the rigidbody while b_IsFinish is false. Trigger and particle contacts go to Collision,
 * which maps the hazard's tag to a death type and calls the virtual Dead. Dead sets an animator
 * flag, then SetFinishState raises b_IsFinish so later Update and Collision calls return at once.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Spine.Unity;

/// <summary>
/// 基础怪物控制器
/// </summary>
public class EnemyController : MonoBehaviour
{
    protected Animator m_Animator;
    protected SkeletonAnimator m_Skeleton;
    protected Collider2D m_Collider;
    protected Rigidbody2D m_Rigidbody;

    /// <summary>
    /// Set only by SetFinishState; once true, Update stops steering and Collision ignores hazards,
    /// but Dead itself does not check it.
    /// </summary>
    protected bool b_IsFinish;

    private LayerMask CastLayer;

    protected Vector3 rayOrigin;
    protected RaycastHit2D hit;
    /// <summary>
    /// Tags that count as a target for the sight rays; empty until Start adds its entries, so a
    /// subclass overriding Start must call the base.
    /// </summary>
    protected List<string> List_OtherTag = new List<string>();
    /// <summary>
    /// Values start at 1; Normal also uses the plain dead flag in Dead.
    /// </summary>
    public enum EDeadType
    {
        Normal = 1,
        Fire = 2,
        Electric = 3,
        Gas = 4
    }
    protected virtual void Awake()
    {
        // The sight rays stop at the first collider on these layers, so an obstacle or item
        // between enemy and target blocks detection; layers not listed, such as OnlyDefault set
        // after death, are not seen at all.
        CastLayer = (1 << LayerMask.NameToLayer("Default")) | (1 << LayerMask.NameToLayer("Character")) | (1 << LayerMask.NameToLayer("LevelObstacle"))
            | (1 << LayerMask.NameToLayer("LevelItem"));
    }
    protected virtual void Start()
    {
        m_Animator = GetComponent<Animator>();
        m_Skeleton = GetComponentInChildren<SkeletonAnimator>();
        m_Collider = GetComponent<Collider2D>();
        m_Rigidbody = GetComponent<Rigidbody2D>();
        List_OtherTag.Add("Player");
        List_OtherTag.Add("Girl");
    }
    [ContextMenu("DebugColliderOffset")]
    private void DebugColliderOffset()
    {
        Debug.Log(GetComponent<Collider2D>().offset);
    }
    protected virtual bool CompareObjectTag(GameObject obj)
    {
        return List_OtherTag.Contains(obj.tag);
    }
    protected virtual void Update()
    {
        if (b_IsFinish)
            return;
        //发射射线检测周围物体,检查是否有玩家
        rayOrigin = transform.position + transform.up * .5f;
        hit = Physics2D.Raycast(rayOrigin, Vector2.right, 30, CastLayer);
        if (hit.rigidbody == null || !CompareObjectTag(hit.rigidbody.gameObject))
        {
            hit = Physics2D.Raycast(rayOrigin, Vector2.left, 30, CastLayer);
        }
        if (hit.rigidbody != null && CompareObjectTag(hit.rigidbody.gameObject))
        {
            m_Animator.SetFloat("moveSpeed", 1);
            // Positive when the target lies to the left; e.g. target at x=5 and enemy at x=0 give
            // -5, so FlipX becomes true and the push below is +PlayerMoveForce.
            float dir = Vector2.Dot(hit.collider.transform.position - transform.position, Vector2.left);
            m_Skeleton.skeleton.FlipX = dir < 0;
            //获取刚体速度
            Vector2 v = m_Rigidbody.velocity;
            // Force is added every frame while a target is seen, then horizontal speed is clamped
            // to ±PlayerMaxSpeed; vertical velocity is kept.
            v.x += GameSetting.PlayerMoveForce * (m_Skeleton.skeleton.FlipX ? 1 : -1);
            v.x = Mathf.Clamp(v.x, -GameSetting.PlayerMaxSpeed, GameSetting.PlayerMaxSpeed);
            m_Rigidbody.velocity = v;
        }
        else
        {
            // With no target only the animation stops; the velocity is left to physics.
            m_Animator.SetFloat("moveSpeed", 0);
        }
    }

    private void Collision(GameObject target)
    {
        if (b_IsFinish)
            return;
        // Only Electric and Hot deaths spawn an effect, destroyed after its main duration.
        ParticleSystem ps = null;
        switch (target.tag)
        {
            case "Electric":
                Dead(EDeadType.Electric);
                ps = Instantiate(Resources.Load<ParticleSystem>("Particles/shandian"));
                ps.transform.position = transform.position;
                break;
            case "Hot":
                Dead(EDeadType.Fire);
                ps = Instantiate(Resources.Load<ParticleSystem>("Particles/huoyan"));
                ps.transform.position = transform.position;
                break;
            case "DeadObject":
                // A DeadTargetUnit chooses the death type and whether the hazard is removed;
                // without one the death is Normal.
                DeadTargetUnit deadTarget = target.GetComponent<DeadTargetUnit>();
                if (deadTarget != null)
                {
                    Dead(deadTarget.EnemyFinishType);
                    if (deadTarget.IsDelet)
                    {
                        Destroy(deadTarget.gameObject);
                    }
                }
                else
                {
                    Dead(EDeadType.Normal);
                }
                break;
            case "Gas":
                Dead(EDeadType.Gas);
                break;
            default:
                break;
        }
        if (ps != null)
            Destroy(ps.gameObject, ps.main.duration);
    }
    protected virtual void OnTriggerEnter2D(Collider2D collision)
    {
        Collision(collision.gameObject);
    }
    private void OnParticleCollision(GameObject other)
    {
        Collision(other);
    }
    /// <summary>
    /// 设置为结束状态，防止因为触发多次DEAD
    /// </summary>
    public void SetFinishState()
    {
        b_IsFinish = true;
        this.gameObject.layer = LayerMask.NameToLayer("OnlyDefault");
    }
    /// <summary>
    /// Maps the death type to an animator bool, e.g. Gas to deadGas; if the controller has no
    /// parameter of that name, the plain dead flag is set instead, and Normal always uses it.
    /// </summary>
    public virtual void Dead(EDeadType dead)
    {
        string deadState = "dead";
        switch (dead)
        {
            case EDeadType.Fire:
                deadState = "deadFire";
                break;
            case EDeadType.Electric:
                deadState = "deadElectric";
                break;
            case EDeadType.Gas:
                deadState = "deadGas";
                break;
            default:
                break;
        }
        if (Array.Exists(m_Animator.parameters, p => p.name == deadState))
        {
            m_Animator.SetBool(deadState, true);
        }
        else
        {
            m_Animator.SetBool("dead", true);
        }
        // Moving to the OnlyDefault layer takes the body out of this class's sight mask and the
        // laser's cast mask; gravity scale 1 lets the body fall.
        SetFinishState();
        m_Rigidbody.gravityScale = 1;
    }
}
