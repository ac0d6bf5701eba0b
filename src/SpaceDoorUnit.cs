/*
 * A door that pulls every listed body straight toward its center at speed Force while its button
 * collider is in contact, taking control from the player. Bodies that come within 1.86 units are
 * shrunk away and destroyed. Opening and closing follow collision enter and exit on the collider
 * named button, and closing hands control back to the player. Shrinking bodies keep shrinking even
 * after the door closes.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 太空门
/// </summary>
public class SpaceDoorUnit : MonoBehaviour {

    public Rigidbody2D[] m_Targets;

    // 组件
    private Animation m_Animation;

    // 状态
    private bool b_IsOpen = false;

    // 运算
    private Vector3 direct;
    private float distance;
   public float Force = 20f;
    private List<Rigidbody2D> deadObj = new List<Rigidbody2D>();


    // 初始化方法
    private void Start () {
        m_Animation = GetComponent<Animation> ();
    }



    // 帧刷新
    private void LateUpdate () {
        deadObj.ForEach (x => {
            if (x != null) {
                // Scale moves deltaTime*Force of the way to zero each frame; with Force 20 at 60
                // fps that is a third, so scale 1 drops below 0.1 after six frames (1 × (2/3)^6 ≈
                // 0.088).
                x.transform.localScale = Vector3.Lerp (x.transform.localScale, Vector3.zero, Time.deltaTime * Force);
                if (x.transform.localScale.x < 0.1f) {
                    Destroy (x.gameObject);
                }
            }
        });

        if (!b_IsOpen)
            return;

        foreach (Rigidbody2D item in m_Targets) {
            if (item == null)
                continue;
            direct = transform.position - item.transform.position;
            // Velocity is overwritten every frame, so other forces on a target have no lasting
            // effect while the door is open.
            item.velocity = direct.normalized * Force;

            distance = Vector2.Distance (transform.position, item.transform.position);

            if (item.gameObject.CompareTag ("Player")) {
                item.GetComponent<PlayerController> ().SetFallOutControll (true);
            }

            if (distance < 1.86f && !deadObj.Contains (item)) {
                deadObj.Add (item);
            }

        }
    }




    // 碰撞触发开始
    private void OnCollisionEnter2D (Collision2D collision) {
        // otherCollider is this door's own collider, so the door opens when its part named button
        // is hit, not when something named button hits it.
        if (collision.otherCollider.gameObject.name == "button" && !b_IsOpen) {
            b_IsOpen = true;
            m_Animation.Play ("SpaceDoor_Open");
            Common.PlaySoundEffect ("Common:autodoor");
        }
    }




    // 碰撞触发结束
    private void OnCollisionExit2D (Collision2D collision) {
        if (collision.otherCollider.gameObject.name == "button" && b_IsOpen) {
            b_IsOpen = false;
            m_Animation.Play ("SpaceDoor_Close");
            Common.PlaySoundEffect ("Common:autodoor");
            // Only the first Player-tagged target gets control back.
            foreach (Rigidbody2D item in m_Targets) {
                if (item == null)
                    continue;
                if (item.gameObject.CompareTag ("Player")) {
                    item.GetComponent<PlayerController> ().SetFallOutControll (false);
                    break;
                }
            }
        }
    }
}
