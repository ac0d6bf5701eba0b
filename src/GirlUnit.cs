/*
 * Girl character built on the enemy controller, so she inherits its sight-ray chase, trigger
 * deaths and finish state. FixedUpdate stores her velocity so collision handlers can compare
 * speeds from before the impact. Touching the Player ends her run as a win for the player and
 * re-checks level targets after 1.5 s. Hazards kill her, and her Dead override turns that into a
 * lost game.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Exposes a velocity sampled before the physics step that resolves a contact.
/// </summary>
public interface IVelocityBeforeCollision
{
    Vector2 VelocityBeforeCollision { get; }
}
/// <summary>
/// 小女孩，同样是敌人
/// </summary>
public class GirlUnit : EnemyController, IVelocityBeforeCollision
{
    public Vector2 VelocityBeforeCollision
    {
        get;
        private set;
    }
    private ContactPoint2D[] contacts;
    private void FixedUpdate()
    {
        if (b_IsFinish)
            return;
        // Sampling stops once finished, so the value keeps the last live velocity.
        VelocityBeforeCollision = m_Rigidbody.velocity;
    }

    protected virtual void OnCollisionEnter2D(Collision2D collision)
    {
        if (collision.rigidbody == null)
            return;

        if (b_IsFinish)
            return;
        // Contact points are copied so the hit effect can be placed at the first one.
        contacts = new ContactPoint2D[collision.contacts.Length];
        collision.GetContacts(contacts);
        if (collision.rigidbody.gameObject.CompareTag("Player"))
        {
            m_Animator.SetFloat("moveSpeed", 0);
            m_Animator.SetTrigger("attack");
            // The player gets the win state while the girl attacks and finishes; SetFinishState
            // stops later contacts from running this method again.
            collision.rigidbody.gameObject.GetComponent<PlayerController>().SetWinState();
            m_Animator.SetBool("finish", true);
            SetFinishState();
            StartCoroutine(WaitCheckTarget());
            return;
        }
        // Tags are read from the rigidbody's object, while the DeadTargetUnit below is taken from
        // the collider's object.
        switch (collision.rigidbody.gameObject.tag)
        {
            case "Hot":
                Dead(EDeadType.Fire);
                break;
            case "DeadObject":
                DeadTargetUnit deadTarget = collision.gameObject.GetComponent<DeadTargetUnit>();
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
            case "DeadObjectSpeed":
                // Both bodies' pre-impact velocities and the relative velocity go to
                // TUtility.CheckDeadObjectSpeed; she dies only when it returns true, with the
                // effect at the first contact point, or at the other object when there is none.
                // The other rigidbody must carry an IVelocityBeforeCollision.
                if (TUtility.CheckDeadObjectSpeed(VelocityBeforeCollision, collision.rigidbody.GetComponent<IVelocityBeforeCollision>().VelocityBeforeCollision, collision.relativeVelocity))
                {
                    Dead(EDeadType.Normal);
                    ParticleSystem ps = Instantiate(Resources.Load<ParticleSystem>("Particles/shouji"));
                    if (contacts.Length > 0)
                    {
                        ps.transform.position = contacts[0].point;
                    }
                    else
                    {
                        ps.transform.position = collision.transform.position;
                    }
                    
                    Destroy(ps.gameObject, ps.main.duration);
                }
                break;
        }
    }
    public override void Dead(EDeadType dead)
    {
        // Unlike the base, this guard makes only the first death count, so the loss and game over
        // are raised once.
        if (b_IsFinish)
            return;
        base.Dead(dead);
        if (PlayerController.Instance != null)
        {
            PlayerController.Instance.SetFinishState(PlayerController.EFinishType.Lose, false);
            if (GameManager.Instance != null)
            {
                GameManager.Instance.GameOver(false);
            }
        }
    }
    private IEnumerator WaitCheckTarget()
    {
        //1.5秒后开始检查关卡状态
        yield return new WaitForSeconds(1.5f);
        GameManager.Instance.CheckLevelTarget();
    }
}
