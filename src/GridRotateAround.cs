/*
 * Lays out child transforms around Center at equal angular steps when run from the context menu.
 */
using UnityEngine;

public class GridRotateAround : MonoBehaviour {
    public Transform Center;
    public float SpaceAngle;
    public bool ResetRotate;

    [ContextMenu("Grid Item")]
    public void GridItem()
    {
        for (int i = 0; i < transform.childCount; i++)
        {
            Transform tr = transform.GetChild(i);
            tr.transform.localPosition = Vector3.zero;
            // Each child starts at the parent's origin and is swung about Center on the z axis by
            // i × SpaceAngle. For example, the third child moves by 2 × SpaceAngle degrees.
            tr.RotateAround(Center.transform.position, Vector3.forward, i * SpaceAngle);

            if(ResetRotate)
            {
                tr.rotation = Quaternion.identity;
            }
        }
    }
}
