/*
 * Pulls every Gas-type fluid unit that GameManager knows of at level start toward this window with
 * a constant force each frame. Gas bodies that reach its trigger are dropped from the list and
 * destroyed.
 */
using UnityEngine;
using System.Collections.Generic;

public class WindowUnit : MonoBehaviour {

    private List<FluidUnit> List_Gas;

   public float Force = 3f;
    private Vector2 direct;


    // 初始化方法
    private void Start () {
        List_Gas = new List<FluidUnit> ();
        // The list is built once, so fluid units created later are never pulled.
        foreach (FluidUnit item in GameManager.Instance.GetLevelObjControllers<FluidUnit> ()) {
            if (item.FluidType == FluidUnit.State.Gas)
                List_Gas.Add (item);
        }
    }


    // 帧刷新方法
    private void Update () {
        List_Gas.ForEach (x => {
            if (x != null) {
                direct = transform.position - x.transform.position;
                x.Rigidbody.AddForce (direct.normalized * Force, ForceMode2D.Force); // 用力
            }
        });
    }



    // 碰撞接触
    private void OnTriggerEnter2D (Collider2D collision) {
        if (collision.attachedRigidbody == null)
            return;

        if (collision.attachedRigidbody.gameObject.CompareTag ("Gas")) {
            // Removed before Destroy so Update stops pushing it; units destroyed elsewhere are
            // skipped by the null check in Update.
            List_Gas.Remove (collision.attachedRigidbody.gameObject.GetComponent<FluidUnit> ());
            Destroy (collision.attachedRigidbody.gameObject);
        }
    }



}
