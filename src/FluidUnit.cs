/*
 * One fluid drop whose reactions depend on its state. Collisions turn water into steam, lava into
 * stone, and water or poison into bubbles, each removing the drop through Delet. Water also picks
 * up charge from Electric triggers or from a charged water drop it touches, so charge spreads
 * along touching water. Other classes read the state, rigidbody and charge through the properties.
 */
using UnityEngine;

/// <summary>
/// 液体unit
/// </summary>
public class FluidUnit : MonoBehaviour
{
    public enum State
    {
        None,
        Water,
        Lava,
        Gas,
        Poison
    }
    public State FluidType
    {
        get { return m_CurrentState; }
    }
    public Rigidbody2D Rigidbody
    {
        get
        {
            return m_Rigidbody;
        }
    }
    public bool IsElectric
    {
        get
        {
            return b_IsElectric;
        }
    }

    [SerializeField]
    private Rigidbody2D m_Rigidbody;
    [SerializeField]
    private Collider2D m_Collider;
    [SerializeField]
    private State m_CurrentState;

    private bool b_IsElectric;
    private void Delet()
    {
        // Clearing the state first makes any further collision callback before the deferred
        // Destroy fall into the default case and do nothing.
        m_CurrentState = State.None;
        Destroy(gameObject);
    }
    /// <summary>
    /// 转成石头
    /// </summary>
    private void ChangeToStone()
    {
        // Destroy is deferred, so transform.position and parent are still valid for placing the
        // two stones.
        Delet();
        for (int i = 0; i < 2; i++)
        {
            GameObject obj = Instantiate(Resources.Load<GameObject>("ObjectItem/Stone"), transform.parent);
            obj.transform.position = transform.position;
        }
    }
    /// <summary>
    /// 转成泡泡
    /// </summary>
    private bool ChangeToBubble()
    {
        Delet();
        // Integer Random.Range excludes the upper bound, so this picks 1 to 10 and a bubble
        // appears 3 times in 10; the drop is removed either way.
        if (Random.Range(1, 11) <= 3)
        {
            Common.PlaySoundEffect("Common:bubble");
            GameObject obj = Instantiate(Resources.Load<GameObject>("ObjectItem/Bubble"), transform.parent);
            obj.transform.position = transform.position;
            return true;
        }
        return false;
        
    }
    /// <summary>
    /// 设置为带电
    /// </summary>
    public void SetElectric()
    {
        // Charging is one-way and runs once; a child named Electric, if present, is shown.
        if (b_IsElectric)
            return;
        b_IsElectric = true;
        Transform trans = transform.Find("Electric");
        if (trans != null)
            trans.gameObject.SetActive(true);
    }

    private void OnCollisionEnter2D(Collision2D collision)
    {
        switch (m_CurrentState)
        {
            case State.Water:
                // Water touching a Hot or Stone object evaporates with an effect and a sound.
                if (collision.gameObject.CompareTag("Hot") || collision.gameObject.CompareTag("Stone"))
                {
                    Delet();
                    ParticleSystem ps = Instantiate(Resources.Load<ParticleSystem>("Particles/yanwu"));
                    ps.transform.position = transform.position;
                    Destroy(ps.gameObject, ps.main.duration);
                    Common.PlaySoundEffect("Common:chiiiii");
                }
                else if (collision.gameObject.CompareTag("Bubble") || collision.gameObject.CompareTag("Soap"))
                {
                    if(ChangeToBubble())
                    {
                        
                    }
                }
                else if(collision.gameObject.layer == LayerMask.NameToLayer("Water"))
                {
                    // Only a charged drop passes charge on; neutral drops touching each other stay
                    // neutral.
                    FluidUnit other = collision.gameObject.GetComponent<FluidUnit>();
                    if(other != null)
                    {
                        if(other.IsElectric && !b_IsElectric)
                        {
                            SetElectric();
                        }
                    }
                }
                break;
            case State.Lava:
                if (collision.gameObject.CompareTag("Cold") || collision.gameObject.CompareTag("Stone"))
                {
                    // Lava touching Cold or Stone becomes two stones and triggers the happy
                    // reaction.
                    ChangeToStone();
                    ReactivityTrigger.TriggerReact(ReactivityTrigger.EReact.Happy);
                }
                break;
            case State.Poison:
                if (collision.gameObject.CompareTag("Bubble") || collision.gameObject.CompareTag("Soap"))
                {
                    ChangeToBubble();
                }
                break;
            default:
                break;
        }
    }
    private void OnTriggerEnter2D(Collider2D collision)
    {
        // Only water takes charge from a trigger.
        if(m_CurrentState == State.Water)
        {
            if(collision.gameObject.CompareTag("Electric"))
            {
                SetElectric();
            }
        }
    }
}
