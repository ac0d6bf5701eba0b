/*
 * Orbits around Target on the z axis by AngleSpeed degrees each frame, not scaled by frame time.
 * It can optionally stay upright.
 */
using UnityEngine;

[ExecuteInEditMode]
public class RotateAround : MonoBehaviour {

    public Transform Target;

    public bool KeepUp;

    public float AngleSpeed = 10.0f;

    void Update()
    {
        transform.RotateAround(Target.transform.position, Vector3.forward, AngleSpeed);

        if(KeepUp)
        {
            transform.up = Vector3.up;
        }
    }
}
