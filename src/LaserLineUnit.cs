/*
 * Draws a laser beam with a LineRenderer and applies its effects. About every 0.1 s, Update resets
 * the line to the emitter and LaunchLine casts along -transform.right. LaunchLine adds a point per
 * hit and recurses off Glass until the MaxLength budget tracked in nowLength is spent. Characters
 * hit are finished by fire, and objects whose ILaserDestroy allows it are destroyed.
 */
using UnityEngine;

/// <summary>
/// 激光线unit
/// </summary>
public class LaserLineUnit : MonoBehaviour
{
    public float MaxLength = 10;
    /// <summary>
    /// Starts at 1 so the first Update draws the beam at once.
    /// </summary>
    private float _interval = 1;
    private LineRenderer m_Line;
    private float nowLength;
    private RaycastHit2D hit;
    private LayerMask castLayer;
    private void Start()
    {
        if (m_Line == null)
        {
            m_Line = GetComponent<LineRenderer>();
        }
        m_Line.positionCount = 1;
        m_Line.SetPosition(0, transform.position);
        nowLength = 0;
        // Casts against every layer except OnlyDefault and PlugDrag, so finished characters and
        // those objects do not stop the beam.
        castLayer = ~(1 << LayerMask.NameToLayer("OnlyDefault") | 1 << LayerMask.NameToLayer("PlugDrag"));
    }
    private void Update()
    {
        if (_interval < .1f)
        {
            _interval += Time.deltaTime;
            return;
        }
        _interval = 0;
        m_Line.positionCount = 1;
        m_Line.SetPosition(0, transform.position);
        nowLength = 0;
        LaunchLine(transform.position, -transform.right);
    }

    /// <summary>
    /// Returns true when the segment hit something; each call spends part of the length budget
    /// shared through nowLength.
    /// </summary>
    private bool LaunchLine(Vector2 origin, Vector2 dir)
    {
        if (nowLength >= MaxLength)
        {
            return false;
        }
        hit = Physics2D.Raycast(origin, dir, MaxLength - nowLength, castLayer);
        if (hit.collider != null)
        {
            // Each segment counts its own length, from its origin to the hit.
            nowLength += Vector2.Distance(origin, hit.point);
            m_Line.positionCount++;
            m_Line.SetPosition(m_Line.positionCount - 1, hit.point);
            if (hit.rigidbody != null)
            {
                ILaserDestroy laser = hit.rigidbody.gameObject.GetComponent<ILaserDestroy>();
                // Characters stop the beam: an Enemy dies by fire, and the Player finishes with
                // Fire.
                if (hit.rigidbody.gameObject.layer == LayerMask.NameToLayer("Character"))
                {
                    switch (hit.rigidbody.gameObject.tag)
                    {
                        case "Enemy":
                            hit.rigidbody.gameObject.GetComponent<EnemyCommonUnit>().Dead(EnemyController.EDeadType.Fire);
                            break;
                        case "Player":
                            hit.rigidbody.gameObject.GetComponent<PlayerController>().SetFinishState(PlayerController.EFinishType.Fire, false);
                            break;
                    }
                }
                else if (laser != null && laser.DestroyByLaser)
                {
                    
                    Destroy(hit.rigidbody.gameObject);
                    ParticleSystem ps = Instantiate(Resources.Load<ParticleSystem>("Particles/huoyan"));
                    ps.transform.position = hit.rigidbody.transform.position;
                    Destroy(ps.gameObject, ps.main.duration);
                    
                }
                else if (hit.rigidbody.gameObject.CompareTag("Glass"))
                {
                    // The incoming direction is reflected about the surface normal and cast again
                    // with what is left; e.g. MaxLength 10 and a hit 4 away leave 6 for the next
                    // segment. The recursion overwrites the hit field, but nothing here reads it
                    // afterwards.
                    Vector2 dirNext = Vector2.Reflect(hit.point - origin, hit.normal).normalized;
                    LaunchLine(hit.point, dirNext);
                }
            }

            return true;
        }
        else
        {
            m_Line.positionCount++;
            // With nothing hit, the line runs the remaining length and the budget is marked spent.
            m_Line.SetPosition(m_Line.positionCount - 1, origin + dir * (MaxLength - nowLength));
            nowLength = MaxLength;
            return false;
        }
    }
}
