// Stand-in for UnityEngine.RectTransformUtility (Unity engine): screen <-> UI mapping. A null camera is
// an overlay canvas, where world units are screen pixels; otherwise the camera's orthographic mapping.
namespace UnityEngine
{
    public static class RectTransformUtility
    {
        public static Vector2 WorldToScreenPoint(Camera cam, Vector3 worldPoint)
        {
            if (cam == null)
            {
                return new Vector2(worldPoint.x, worldPoint.y);
            }
            return cam.WorldToScreenPoint(worldPoint);
        }

        /// <summary>The screen point on the rectangle's plane, in the rectangle's local space.</summary>
        public static bool ScreenPointToLocalPointInRectangle(RectTransform rect, Vector2 screenPoint, Camera cam, out Vector2 localPoint)
        {
            localPoint = Vector2.zero;
            if (rect == null)
            {
                return false;
            }
            float planeZ = rect.position.z;
            Vector3 world;
            if (cam == null)
            {
                world = new Vector3(screenPoint.x, screenPoint.y, planeZ);
            }
            else
            {
                world = cam.ScreenToWorldPoint(new Vector3(screenPoint.x, screenPoint.y, planeZ - cam.transform.position.z));
            }
            localPoint = rect.InverseTransformPoint(world);
            return true;
        }
    }
}
