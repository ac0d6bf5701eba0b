/*
 * Forces the object's up axis to world up every frame, in edit mode too.
 */
using UnityEngine;

[ExecuteInEditMode]
public class ForceUpDirect : MonoBehaviour {

    void Update()
    {
        transform.up = Vector3.up;
    }
}
