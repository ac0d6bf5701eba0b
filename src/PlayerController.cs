/*
 * Drives the player character. FixedUpdate walks it in its facing direction, turns and jumps it
 * when it stalls, and can walk it to a given point, while Animator parameters mirror its state.
 * Collision, trigger and particle callbacks route by tag or layer to pickups, attachments, enemy
 * attacks and deadly hazards. Hazards go through SetFinishState, which latches the first finish
 * type, stops control and schedules GameLose. OnDestroy reports the loss if that scheduled call
 * never ran. AttachState decides whether gas, enemies and repeated item pickups affect the player,
 * and IsUnlock reads the treasure count, capped at 15.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Spine;
using Spine.Unity;

public class PlayerController : MonoBehaviour, ILevelTarget, IReactor, IVelocityBeforeCollision
{
    /// <summary>
    /// The numeric value of each member here and in EFinishType and EMoveType is written to an
    /// Animator float (emojiType, finishType, moveType), so reordering members changes which
    /// animation plays.
    /// </summary>
    public enum EEmojiType
    {
        None,
        Happy,
        Haipa,
        Yunxuan,
    }
    /// <summary>
    /// None means still playing; once another value is stored in FinishState, later finish requests
    /// are ignored.
    /// </summary>
    public enum EFinishType
    {
        None,
        Lose,
        Stone,
        Fire,
        Gas,
        Elect,
    }
    public enum EMoveType
    {
        RunNormal,
        RunHappy,
    }
    public enum ETriggerActionType
    {
        None,
        FireExtinguisher,
        Parachute,
    }

    /// <summary>
    /// Assigned in Awake without a check, so the last player to wake replaces any earlier one;
    /// SetFinishState does nothing while it is null.
    /// </summary>
    public static PlayerController Instance { get; private set; }
    private SkeletonAnimator m_Skeleton;
    private Animator m_Animator;
    private Rigidbody2D m_Rigidbody;
    private Collider2D m_Collider;
    private SpineAttachmentChange m_SpineAttach;
    /// <summary>
    /// Bit set of worn attachments: SetAttach sets or clears bits and CheckAttach tests for any
    /// overlap.
    /// </summary>
    private ESpineAttach AttachState;

    private EFinishType FinishState;
    /// <summary>
    /// Treasure pickups, capped at 15; reset to 0 on arriving at a move point.
    /// </summary>
    private int getTreatureNum;
    /// <summary>
    /// Seconds spent stalled; once it passes 1 s, FixedUpdate turns the player and jumps.
    /// </summary>
    private float beBlockTime;
    private float moveDelay;
    private bool b_CanMove;
    private bool b_IsFinish;
    private bool b_IsLoseSent;

    public bool IsMoveToPoint { get { return movePoint != null; } }
    public SpineAttachmentChange SpineAttach { get { return m_SpineAttach; } }
    public Vector2 VelocityBeforeCollision { get; private set; }
    private Vector3 lastBlockPos;
    private Transform movePoint;

    private void Awake()
    {
        Instance = this;
        m_Animator = GetComponentInChildren<Animator>();
        m_Skeleton = GetComponentInChildren<SkeletonAnimator>();
        m_Rigidbody = GetComponent<Rigidbody2D>();
        m_Collider = GetComponent<Collider2D>();
        // Read from the Animator's object, so it may be null; Start and SetAttach check for that.
        m_SpineAttach = m_Animator.GetComponent<SpineAttachmentChange>();
    }

    private void Start()
    {
        if (GameManager.CurrentLevel != null && m_SpineAttach != null)
        {
            // The level's starting item goes both into the AttachState bits, so hazard checks see
            // it, and onto the Spine skin.
            if (GameManager.CurrentLevel.StartAttach != ESpineItem.None)
            {
                AttachState |= SpineAttachSetting.Instance.GetItemAttachType(GameManager.CurrentLevel.StartAttach);
                SpineAttachSetting.Instance.SetPlayerAttach(GameManager.CurrentLevel.StartAttach, m_SpineAttach, true);
            }
        }
    }
    /// <summary>
    /// Movement begins once delay seconds of fixed steps have passed. b_CanMove stays true until a
    /// finish, a win or arrival at a move point clears it.
    /// </summary>
    public void StartMove(float delay, EMoveType type)
    {
        moveDelay = delay;
        b_CanMove = true;
        SetMoveState(type);
    }
    [ContextMenu("Test Jump")]
    private void TestJumpForce()
    {
        m_Rigidbody.AddForce(Vector2.up * GameSetting.PlayerJumpForce, ForceMode2D.Impulse);
    }
    [ContextMenu("Test Move")]
    private void TestMove()
    {
        StartMove(0f, EMoveType.RunNormal);
    }
    const float AUDIO_LENGTH_WALK = 0.8f;
    float lastWalkAudio = 0f;
    void FixedUpdate()
    {
        // Recorded before the early returns and before the physics step, so collision callbacks in
        // this step read the velocity from before impact, as DeadObjectSpeed needs.
        VelocityBeforeCollision = m_Rigidbody.velocity;

        if (b_IsFinish)
        {
            return;
        }
        if (!b_CanMove)
        {
            m_Animator.SetFloat("moveSpeed", 0);

            // While idle, the fall animation shows only when the downward speed, the dot with
            // Vector2.down, exceeds PlayerFallThredhold.
            m_Animator.SetBool("fall", (Vector3.Dot(m_Rigidbody.velocity, Vector2.down) > GameSetting.PlayerFallThredhold));
            return;
        }
        m_Animator.SetBool("fall", false);
        // Counted down once per fixed step; inside FixedUpdate, Time.deltaTime is the fixed step.
        if (moveDelay > 0f)
        {
            moveDelay -= Time.deltaTime;
            return;
        }
        Vector2 velocity = m_Rigidbody.velocity;
        // FlipX true means facing and moving toward +x. The force is added every step and then
        // clamped: from rest and ignoring drag, with PlayerMoveForce 2 and PlayerMaxSpeed 5, x
        // velocity goes 2, 4, 5, 5.
        velocity.x += GameSetting.PlayerMoveForce * (m_Skeleton.skeleton.FlipX ? 1 : -1);
        velocity.x = Mathf.Clamp(velocity.x, -GameSetting.PlayerMaxSpeed, GameSetting.PlayerMaxSpeed);
        m_Rigidbody.velocity = velocity;

        if (Mathf.Abs(velocity.x) >= GameSetting.PlayerMoveThredhold)
        {
            m_Animator.SetFloat("moveSpeed", 1);

            // The walk sound repeats at most every AUDIO_LENGTH_WALK seconds; the timer only runs
            // while the speed is above PlayerMoveThredhold.
            if (lastWalkAudio > 0)
            {
                lastWalkAudio -= Time.fixedDeltaTime;
            }
            else
            {
                lastWalkAudio = AUDIO_LENGTH_WALK;
                Common.PlaySoundEffect("Common:walk");
            }
        }

        // lastBlockPos only moves after the player has gone 0.1 units from it. Any travel slower
        // than about 0.1 units per second therefore keeps adding to beBlockTime, while faster
        // travel resets it when lastBlockPos is updated.
        if (Vector2.Distance(transform.position, lastBlockPos) < 0.1f)
        {
            beBlockTime += Time.deltaTime;
        }
        else
        {
            lastBlockPos = transform.position;
            if (m_Rigidbody.velocity.magnitude < 0.1f)
            {
                beBlockTime += Time.deltaTime;
            }
            else
            {
                beBlockTime = 0f;
            }
        }
        // After more than 1 s stalled, the player jumps with PlayerJumpForce and turns around,
        // except when heading to a move point.
        if (beBlockTime > 1f)
        {
            beBlockTime = 0f;
            if (movePoint == null)
            {
                m_Skeleton.skeleton.FlipX = !m_Skeleton.skeleton.FlipX;
            }
            m_Rigidbody.AddForce(Vector2.up * GameSetting.PlayerJumpForce, ForceMode2D.Impulse);
        }

        // Arriving within 1 unit of the move point stops movement, faces along the point's right
        // axis and resets the treasure count.
        if (movePoint != null && Vector2.Distance(transform.position, movePoint.position) < 1.0f)
        {
            b_CanMove = false;
            SetStartPoint(movePoint);
            getTreatureNum = 0;
            movePoint = null;
        }
    }

    /// <summary>
    /// Plays the trigger's action animation. If the trigger has a target, it destroys that target
    /// after DestroyDelay and asks GameManager to check level targets after the same delay.
    /// </summary>
    private void TriggerAction(LevelTargetTriggerAction trigger)
    {
        m_Animator.SetFloat("triggerAction", (float)trigger.ActionType);
        if (trigger.TargetObj != null)
        {
            Destroy(trigger.TargetObj, trigger.DestroyDelay);
            GameManager.Instance.CheckLevelTarget(trigger.DestroyDelay);
        }
    }
    private void OnCollisionEnter2D(Collision2D collision)
    {
        if (b_IsFinish)
        {
            return;
        }

        // Colliders without an attached Rigidbody2D are ignored in this callback.
        if (collision.rigidbody == null)
        {
            return;
        }
        // Treasure is matched by layer, not tag. CheckLevelTarget runs once, on the 15th pickup;
        // later treasures are still destroyed but no longer counted.
        if (collision.rigidbody.gameObject.layer == LayerMask.NameToLayer("Treature"))
        {
            collision.rigidbody.gameObject.GetComponent<LevelTargetUnit>().IsAddDeletValue = false;
            Destroy(collision.rigidbody.gameObject);
            if (getTreatureNum < 15)
            {
                getTreatureNum++;
                if (getTreatureNum >= 15)
                {
                    GameManager.Instance.CheckLevelTarget();
                }
            }
            return;
        }
        // Contacts are copied once so a spawned particle can be placed at the first contact point;
        // particle stays null for tags that spawn none.
        ContactPoint2D[] contacts = new ContactPoint2D[collision.contacts.Length];
        collision.GetContacts(contacts);
        ParticleSystem particle = null;
        switch (collision.rigidbody.gameObject.tag)
        {
            case "Gas":
                if (!CheckAttach(ESpineAttach.Mask))
                {
                    SetFinishState(EFinishType.Gas);
                }
                break;
            case "Hot":
                SetFinishState(EFinishType.Fire);
                break;
            case "AttachItem":
                // The pickup's GameObject name must equal an ESpineItem member name, or Enum.Parse
                // throws. An item whose attach bit is already set is left in the scene.
                ESpineItem item = (ESpineItem)(Enum.Parse(typeof(ESpineItem), collision.rigidbody.gameObject.name));
                ESpineAttach type = SpineAttachSetting.Instance.GetItemAttachType(item);
                {
                    if (!CheckAttach(type))
                    {
                        SetAttach(item, true);
                        Destroy(collision.rigidbody.gameObject);
                    }
                }
                break;
            case "TriggerAction":
                LevelTargetTriggerAction LT_Action = collision.rigidbody.gameObject.GetComponent<LevelTargetTriggerAction>();
                if (LT_Action != null)
                {
                    TriggerAction(LT_Action);
                }
                Destroy(collision.rigidbody.gameObject);
                break;
            case "LevelTarget":
                // Retagging first makes IsUnlock's tag search stop finding this target at once,
                // though Destroy only removes the object at the end of the frame.
                collision.rigidbody.gameObject.tag = "Untagged";
                LevelTargetUnit levelTarget = collision.rigidbody.gameObject.GetComponent<LevelTargetUnit>();
                if (levelTarget != null)
                {
                    levelTarget.IsAddDeletValue = false;
                }
                Destroy(collision.rigidbody.gameObject);
                Common.PlaySoundEffect("Common:get");
                particle = Instantiate(Resources.Load<ParticleSystem>("Particles/baodian"));
                if (contacts.Length > 0)
                {
                    particle.transform.position = contacts[0].point;
                }
                else
                {
                    particle.transform.position = collision.transform.position;
                }
                GameManager.Instance.CheckLevelTarget();
                break;
            case "DeadObject":
                // A DeadTargetUnit supplies the finish type and whether it is destroyed too;
                // without one the player gets the Stone finish.
                DeadTargetUnit dead = collision.gameObject.GetComponent<DeadTargetUnit>();
                if (dead != null)
                {
                    SetFinishState(dead.PlayerFinishType);
                    if (dead.IsDelet)
                    {
                        Destroy(dead.gameObject);
                    }
                }
                else
                {
                    SetFinishState(EFinishType.Stone);
                }
                break;
            case "DeadObjectSpeed":
                // TUtility decides if the hit is fatal from both bodies' pre-impact velocities and
                // the relative velocity; the other body must carry an IVelocityBeforeCollision
                // component. The hit particle spawns either way.
                if(TUtility.CheckDeadObjectSpeed(VelocityBeforeCollision,
                    collision.rigidbody.GetComponent<IVelocityBeforeCollision>().VelocityBeforeCollision, collision.relativeVelocity))
                {
                    SetFinishState(EFinishType.Stone);
                    Common.PlaySoundEffect("Common:MCdie1");
                    Common.PlaySoundEffect("Common:stonehit");
                }
                    particle = Instantiate(Resources.Load<ParticleSystem>("Particles/shouji"));
                if (contacts.Length > 0)
                {
                    particle.transform.position = contacts[0].point;
                }
                else
                {
                    particle.transform.position = collision.transform.position;
                }
                break;
            case "Enemy":
                // With a weapon attached, the player turns toward the enemy, plays attack and
                // kills it; without one this contact has no effect.
                if (CheckAttach(ESpineAttach.Weapon))
                {
                    float dot = Vector2.Dot(collision.rigidbody.transform.position - transform.position, Vector2.left);
                    m_Skeleton.skeleton.FlipX = dot < 0f;
                    m_Animator.SetTrigger("attack");
                    collision.rigidbody.gameObject.GetComponent<EnemyCommonUnit>().Dead(EnemyController.EDeadType.Normal);
                }
                break;
            default:
                break;
        }

        // Any particle spawned above is destroyed after its main duration.
        if (particle != null)
        {
            Destroy(particle.gameObject, particle.main.duration);
        }
    }
    /// <summary>
    /// Trigger hazards mirror the collision cases and add Electric; the tag is read from the
    /// collider's own object.
    /// </summary>
    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (b_IsFinish)
        {
            return;
        }
        switch (collision.gameObject.tag)
        {
            case "Gas":
                if (!CheckAttach(ESpineAttach.Mask))
                {
                    SetFinishState(EFinishType.Gas);
                }
                break;
            case "Electric":
                SetFinishState(EFinishType.Elect);
                break;
            case "Hot":
                SetFinishState(EFinishType.Fire);
                break;
            case "DeadObject":
                DeadTargetUnit dead = collision.gameObject.GetComponent<DeadTargetUnit>();
                if (dead != null)
                {
                    SetFinishState(dead.PlayerFinishType);
                    if (dead.IsDelet)
                    {
                        Destroy(dead.gameObject);
                    }
                }
                else
                {
                    SetFinishState(EFinishType.Stone);
                }
                break;
            case "TriggerAction":
                LevelTargetTriggerAction LT_Action = collision.gameObject.GetComponent<LevelTargetTriggerAction>();
                if (LT_Action != null)
                {
                    TriggerAction(LT_Action);
                }
                Destroy(collision.gameObject);
                break;
        }
    }
    /// <summary>
    /// Particle hits apply the same hazards without checking b_IsFinish; SetFinishState's latch on
    /// FinishState blocks a second finish type.
    /// </summary>
    private void OnParticleCollision(GameObject other)
    {
        switch (other.tag)
        {
            case "Gas":
                if (!CheckAttach(ESpineAttach.Mask))
                {
                    SetFinishState(EFinishType.Gas);
                }
                break;
            case "Electric":
                SetFinishState(EFinishType.Elect);
                break;
            case "Hot":
                SetFinishState(EFinishType.Fire);
                break;
            case "DeadObject":
                DeadTargetUnit dead = other.GetComponent<DeadTargetUnit>();
                if (dead != null)
                {
                    SetFinishState(dead.PlayerFinishType);
                    if (dead.IsDelet)
                    {
                        Destroy(dead.gameObject);
                    }
                }
                else
                {
                    SetFinishState(EFinishType.Stone);
                }
                break;
            default:
                break;
        }
    }
    public void SetMoveState(EMoveType state)
    {
        m_Animator.SetFloat("moveType", (float)state);
    }
    public void SetEmojiState(EEmojiType state)
    {
        m_Animator.SetFloat("emojiType", (float)state);
    }

    /// <summary>
    /// When enemyAttack is true and a weapon is attached, the hit is ignored.
    /// </summary>
    public void SetFinishState(EFinishType state, bool enemyAttack = false)
    {
        if (Instance == null)
        {
            return;
        }

        if (enemyAttack && CheckAttach(ESpineAttach.Weapon))
        {
            return;
        }

        // Only the first call with a state other than None gets past here, so later hazards cannot
        // change the death animation.
        if (FinishState != EFinishType.None)
        {
            return;
        }
        if (state != EFinishType.None)
        {
            // The finishType float selects the death animation; Stone and Lose both use the
            // default sound.
            m_Animator.SetBool("fall", false);
            m_Animator.SetFloat("finishType", (float)state);
            switch (state)
            {
                case EFinishType.Elect:
                    Common.PlaySoundEffect("Common:electric");
                    break;
                case EFinishType.Fire:
                    Common.PlaySoundEffect("Common:MCdie2");
                    break;
                case EFinishType.Gas:
                    Common.PlaySoundEffect("Common:MCdie3");
                    break;
                default:
                    Common.PlaySoundEffect("Common:story1_1");
                    break;
            }
        }
        // Even a None state ends control and schedules GameLose.
        b_IsFinish = true;
        b_CanMove = false;
        FinishState = state;
        gameObject.layer = LayerMask.NameToLayer("OnlyDefault");
        // Invoke calls the method by name, so GameLose must keep this exact name.
        Invoke("GameLose", 2f);
    }
    
    /// <summary>
    /// Sets b_IsFinish without a finish state. Movement and collision handling stop and the fall
    /// animation shows, but no loss is scheduled; passing false resumes them.
    /// </summary>
    public void SetFallOutControll(bool on)
    {
        b_IsFinish = on;
        m_Animator.SetBool("fall", on);
    }

    /// <summary>
    /// Stops movement, plays victory and starts pulling the remaining treasures toward the player.
    /// </summary>
    public void SetWinState()
    {
        b_CanMove = false;
        m_Animator.SetBool("victory", true);
        Common.PlaySoundEffect("Common:story1_3");
        StartCoroutine(CollectAllTreature());
    }
    
    /// <summary>
    /// ESpineAttach is used as flags: OR sets the item's bits and AND with the complement clears
    /// them, e.g. 0b011 &amp; ~0b010 gives 0b001. The Mask item uses Animator triggers instead of a
    /// skin change.
    /// </summary>
    private void SetAttach(ESpineItem item, bool isOn)
    {
        ESpineAttach attachSkin = SpineAttachSetting.Instance.GetItemAttachType(item);
        if (isOn)
        {
            AttachState |= attachSkin;
        }
        else
        {
            //clear bit
            AttachState &= ~attachSkin;
        }
        m_Animator.SetBool("victory", false);
        if (item == ESpineItem.Mask)
        {
            m_Animator.SetTrigger(isOn ? "MaskOn" : "MaskOff");
        }
        else if (m_SpineAttach != null)
        {
            SpineAttachSetting.Instance.SetPlayerAttach(item, m_SpineAttach, isOn);
        }
    }
   
    /// <summary>
    /// True when any bit of type is among the worn attachments.
    /// </summary>
    private bool CheckAttach(ESpineAttach type)
    {
        return ((AttachState & type) != 0);
    }
    private void GameLose()
    {
        b_IsLoseSent = true;
        if (GameManager.Instance != null)
        {
            GameManager.Instance.GameOver(false);
        }
    }
    private void OnDestroy()
    {
        // If destroyed after finishing but before the delayed GameLose fires, the loss is still
        // reported; once it has been, it is not reported again.
        if (b_IsFinish && !b_IsLoseSent)
        {
            GameLose();
        }
    }

    /// <summary>
    /// Faces along the point's right axis. If that axis points toward +x, its dot with left is
    /// negative and FlipX becomes true, which FixedUpdate treats as moving right. A null point is
    /// ignored.
    /// </summary>
    public void SetStartPoint(Transform point)
    {
        if (point == null)
            return;
        float dot = Vector2.Dot(point.right, Vector2.left);
        m_Skeleton.skeleton.FlipX = dot < 0f;
    }
    /// <summary>
    /// Faces the target by the sign of the offset; a point at x+3 gives a dot of -3, so FlipX
    /// becomes true. It then clears victory and starts moving at once.
    /// </summary>
    public void MoveToPoint(Transform point)
    {
        float dot = Vector2.Dot(point.position - transform.position, Vector2.left);
        m_Skeleton.Skeleton.FlipX = dot < 0f;
        movePoint = point;
        m_Animator.SetBool("victory", false);
        StartMove(0f, EMoveType.RunNormal);
    }

    public void TriggerReact(ReactivityTrigger.EReact type)
    {
        switch (type)
        {
            // Amazed changes nothing.
            case ReactivityTrigger.EReact.Amazed:
                break;
            case ReactivityTrigger.EReact.Fear:
                SetEmojiState(EEmojiType.Haipa);
                break;
            case ReactivityTrigger.EReact.Happy:
                SetEmojiState(EEmojiType.Happy);
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// With a TreasureCreator the level needs 15 pickups; otherwise it is unlocked only when no
    /// object still carries the LevelTarget tag.
    /// </summary>
    public bool IsUnlock {
        get {
            if (GameManager.Instance.GetLevelObjController<TreasureCreator>() != null)
            {
                return getTreatureNum >= 15;
            }
            else if (GameObject.FindGameObjectWithTag("LevelTarget") != null)
            {
                return false;
            }
            return true;
        }
    }

    public bool IsLevelKey
    {
        get { return false; }
    }
    /// <summary>
    /// Every frame while the TreasureCreator still has children, this pushes each treasure body
    /// slower than 2 units/s toward the player with a unit force. It ends once the root has no
    /// children left.
    /// </summary>
    IEnumerator CollectAllTreature()
    {
        TreasureCreator root = GameManager.Instance.GetLevelObjController<TreasureCreator>();
        if (root != null)
        {
            yield return new WaitWhile(() =>
            {
                for (int i = 0; i < root.transform.childCount; i++)
                {
                    Rigidbody2D treasureBody = root.transform.GetChild(i).GetComponent<Rigidbody2D>();
                    if (treasureBody != null)
                    {
                        if (treasureBody.velocity.magnitude < 2)
                        {
                            treasureBody.AddForce((transform.position - treasureBody.transform.position).normalized, ForceMode2D.Force);
                        }
                    }
                }
                return root.transform.childCount > 0;
            });
        }
    }
}
