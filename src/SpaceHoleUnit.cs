/*
 * A hole that, while open, drags every listed body toward its center at speed Force and takes
 * control from the player. The first listed body to enter its trigger plugs it. After that the
 * hole stays shut: its trigger is off and the plugging body is held still and eased onto the
 * hole's center each frame.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 太空孔
/// </summary>
public class SpaceHoleUnit : MonoBehaviour {

    public List<Rigidbody2D> m_Targets;

    // 组件
    private Collider2D m_Collider;

    // 状态
    private bool b_IsOpen = true;

    // 运算
    private Vector3 direct;
    private float distance;
    private Rigidbody2D blockObject;
   public float Force = 5f;


    // 初始化方法
    private void Start () {
        m_Collider = GetComponent<Collider2D> ();

    }



    // 刷新方法
    private void LateUpdate () {
        if (!b_IsOpen) {
            if (blockObject != null) {
                blockObject.velocity = Vector2.zero;
                blockObject.angularVelocity = 0f;
                Vector2 realTargetPos = transform.position;
                // Covers deltaTime*Force of the remaining gap per frame; with Force 5 at 60 fps
                // that is about 8%, so the body settles gradually rather than snapping into place.
                blockObject.transform.position = Vector2.Lerp (blockObject.transform.position, realTargetPos, Time.deltaTime * Force);
            }
            return;
        }

        m_Targets.ForEach (x => {
            if (x != null) {
                direct = transform.position - x.transform.position;
                x.velocity = direct.normalized * Force;

                if (x.gameObject.CompareTag ("Player")) {
                    x.GetComponent<PlayerController> ().SetFallOutControll (true);
                }
            }
        });
    }



    // 碰撞接触
    private void OnTriggerEnter2D (Collider2D collision) {
        if (!b_IsOpen)
            return;
        // Bodies not in m_Targets pass through without closing the hole.
        if (!m_Targets.Contains (collision.attachedRigidbody))
            return;

        b_IsOpen = false;
        // Disabling the trigger stops further enter events, so only one body can ever plug the
        // hole.
        m_Collider.enabled = false;
        blockObject = collision.attachedRigidbody;
        if (blockObject.gameObject.CompareTag ("Player")) {
            blockObject.GetComponent<PlayerController> ().SetFinishState (PlayerController.EFinishType.Stone, false);
        } else if (blockObject.gameObject.CompareTag ("Enemy")) {
            blockObject.GetComponent<EnemyCommonUnit> ().Dead (EnemyController.EDeadType.Normal);
        } else {
            blockObject.GetComponent<Collider2D> ().enabled = false;
        }

        // If something other than the player plugged the hole, the player is no longer pulled and
        // gets control back; only the first Player-tagged target is changed.
        if (!blockObject.gameObject.CompareTag ("Player")) {
            foreach (Rigidbody2D item in m_Targets) {
                if (item != null && item != blockObject) {
                    if (item.gameObject.CompareTag ("Player")) {
                        item.GetComponent<PlayerController> ().SetFallOutControll (false);
                        break;
                    }
                }
            }
        }

        ParticleSystem ps = GetComponentInChildren<ParticleSystem> ();
        if (ps != null) {
            ps.gameObject.SetActive (false);
        }
    }
}
