/*
 * Pans the main camera sideways while the player drags, in the opposite direction to the finger,
 * and lets MuseumSceneManager clamp the result. Drags are ignored while that manager reports
 * IsMove.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class MuseumController : MonoBehaviour, IBeginDragHandler, IDragHandler, IEndDragHandler
{
    public float dragSpeed = 1;

    public void OnBeginDrag(PointerEventData eventData)
    {
    }

    public void OnDrag(PointerEventData eventData)
    {
        if(MuseumSceneManager.Instance.IsMove)
        {
            return;
        }
        // The dot product with the right vector is just delta.x. For example, delta.x 10,
        // deltaTime 0.02 and dragSpeed 1 move the camera 0.2 units to its left, in its own space.
        float dirX = Vector2.Dot(eventData.delta, Vector2.right);
        Camera.main.transform.Translate(-Vector3.right * dirX * Time.deltaTime * dragSpeed);
        MuseumSceneManager.Instance.ClampCameraPosition();
    }

    public void OnEndDrag(PointerEventData eventData)
    {
    }
}
