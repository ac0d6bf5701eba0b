/*
 * A one-shot trap that, on first contact with a body on the Character layer, plays its animation
 * and stops its own physics. It then attaches to that body so it rides along, and is destroyed
 * half a second later.
 */
using UnityEngine;

public class TrapUnit : MonoBehaviour {

    bool b_IsDelet = false;




    // 碰撞开始
    private void OnCollisionEnter2D (Collision2D collision) {
        if (b_IsDelet)
            return;
        if (collision.rigidbody != null && collision.rigidbody.gameObject.layer == LayerMask.NameToLayer ("Character")) {
            b_IsDelet = true;
            GetComponent<Animation> ().Play ();
            GetComponent<Collider2D> ().enabled = false;
            var rigi = GetComponent<Rigidbody2D> ();
            rigi.isKinematic = true;
            rigi.Sleep ();
            transform.SetParent (collision.rigidbody.transform);
            Destroy (gameObject, 0.5f);
        }
    }
}
