/*
 * Keeps, in a static field, the zone the Player-tagged body is currently inside, and forwards
 * reactions to the player only while it is inside one.
 */
using UnityEngine;

/// <summary>
/// 响应触发器
/// </summary>
public class ReactivityTrigger : MonoBehaviour {

    public enum EReact {
        Amazed,     // 惊讶
        Fear,       // 恐惧
        Happy       // 开心
    };

    private static ReactivityTrigger Instance;


    // 触发玩家事件
    public static void TriggerReact (EReact type) {
        if (Instance == null) {
            return;
        }
        if (PlayerController.Instance != null) {
            PlayerController.Instance.TriggerReact (type);
        }
    }

    private void OnTriggerEnter2D (Collider2D collision) {
        if (collision.attachedRigidbody != null &&
           collision.attachedRigidbody.gameObject.CompareTag ("Player")) {
            // The latest zone entered wins; exit clears Instance only if it still points here, so
            // with overlapping zones, leaving the older one keeps the newer one active.
            Instance = this;
        }
    }


    private void OnTriggerStay2D (Collider2D collision) { }

    private void OnTriggerExit2D (Collider2D collision) {
        if (collision.attachedRigidbody != null &&
           collision.attachedRigidbody.gameObject.CompareTag ("Player") && Instance == this) {
            Instance = null;
        }
    }

}
