/*
 * Laser emitter toggled by a pressure button. otherCollider is this object's own collider, so
 * contact on the part named button plays Laser_Open and the end of that contact plays Laser_Close;
 * b_IsOpen stops either clip from replaying.
 */
using UnityEngine;

/// <summary>
/// 激光发射器
/// </summary>
public class LaserUnit : MonoBehaviour
{
    private Animation m_Animation;
    private bool b_IsOpen;
    private void Start()
    {
        m_Animation = GetComponent<Animation>();
    }
    private void OnCollisionEnter2D(Collision2D collision)
    {
        if(collision.otherCollider.gameObject.name == "button" && !b_IsOpen)
        {
            b_IsOpen = true;
            m_Animation.Play("Laser_Open");
        }
    }
    private void OnCollisionExit2D(Collision2D collision)
    {
        if (collision.otherCollider.gameObject.name == "button" && b_IsOpen)
        {
            b_IsOpen = false;
            m_Animation.Play("Laser_Close");
        }
    }
}
