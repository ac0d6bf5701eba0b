// Stand-in for Unity's EventSystem and input module: not Unity API. Only the host (example/) and the tests
// call it, to click, drag or type into an object; nothing in src/ does.
using System;
using System.Collections.Generic;
using UnityEngine.UI;

namespace UnityEngine.EventSystems
{
    public static class InputDriver
    {
        /// <summary>
        /// Presses and releases the pointer on target: IPointerDownHandler, IPointerUpHandler and
        /// IPointerClickHandler, each to every enabled component of the nearest object (the target, else
        /// its parents, as Unity's event bubbling) that handles it. Does nothing unless target is active in
        /// the hierarchy and nothing blocks the tap (Blocker). Returns whether any component received an event.
        /// </summary>
        public static bool Click(GameObject target)
        {
            if (target == null || !target.activeInHierarchy || Blocker(target) != null)
            {
                return false;
            }
            Vector2 start = ScreenPosition(target);
            PointerEventData data = new PointerEventData { position = start, pressPosition = start, delta = Vector2.zero };
            bool handled = false;
            GameObject press = PressDown(target, data, ref handled);
            if (press != null)
            {
                handled |= Execute<IPointerUpHandler>(press, h => h.OnPointerUp(data));
                if (FindHandler<IPointerClickHandler>(target) == press)
                {
                    handled |= Execute<IPointerClickHandler>(press, h => h.OnPointerClick(data));
                }
            }
            return handled;
        }

        /// <summary>
        /// Drags on target by delta screen pixels in steps moves: pointer down at the target's screen
        /// position (Camera.main.WorldToScreenPoint, or (0, 0) without a main camera), then per step the
        /// position moves by delta / steps (begin drag before the first drag event), then pointer up and end
        /// drag, in Unity's order. A drag is not a click. Nothing happens where a tap would be blocked (Blocker).
        /// Returns whether the drag was made.
        /// </summary>
        public static bool Drag(GameObject target, Vector2 delta, int steps = 5)
        {
            if (target == null || !target.activeInHierarchy || Blocker(target) != null)
            {
                return false;
            }
            if (steps < 1)
            {
                steps = 1;
            }
            Vector2 start = ScreenPosition(target);
            PointerEventData data = new PointerEventData { position = start, pressPosition = start, delta = Vector2.zero };
            bool handled = false;
            GameObject press = PressDown(target, data, ref handled);
            GameObject drag = FindHandler<IDragHandler>(target);
            Vector2 step = delta * (1f / steps);
            for (int i = 0; i < steps; i++)
            {
                data.position = data.position + step;
                data.delta = step;
                if (drag == null)
                {
                    continue;
                }
                if (i == 0)
                {
                    Execute<IBeginDragHandler>(drag, h => h.OnBeginDrag(data));
                    // As Unity: a press on another object than the dragged one is released when the drag starts.
                    if (press != null && press != drag)
                    {
                        Execute<IPointerUpHandler>(press, h => h.OnPointerUp(data));
                        press = null;
                    }
                }
                Execute<IDragHandler>(drag, h => h.OnDrag(data));
            }
            data.delta = Vector2.zero;
            if (press != null)
            {
                Execute<IPointerUpHandler>(press, h => h.OnPointerUp(data));
            }
            if (drag != null)
            {
                Execute<IEndDragHandler>(drag, h => h.OnEndDrag(data));
            }
            return true;
        }

        /// <summary>
        /// Types text into the InputField on target and ends the edit: the text is set and onEndEdit runs
        /// with it. Does nothing unless the field is active, enabled and interactable.
        /// </summary>
        public static void EndEdit(GameObject target, string text)
        {
            if (target == null)
            {
                return;
            }
            InputField field = target.GetComponent<InputField>();
            if (field == null || !field.IsActiveAndEnabled() || !field.interactable)
            {
                return;
            }
            field.EndEdit(text);
        }

        /// <summary>
        /// What stops a tap on target, as Unity's raycast does with what the game sets: a CanvasGroup over it
        /// whose blocksRaycasts is false; its Selectable, not interactable; else the top active full-screen
        /// (stretched up to its canvas) raycast-target Graphic of a canvas drawn above target's (a higher
        /// sorting order; any canvas is above the world's objects). Null when nothing does.
        /// </summary>
        public static GameObject Blocker(GameObject target)
        {
            GameObject group = GroupBlocking(target.transform);
            if (group != null)
            {
                return group;
            }
            Selectable selectable = target.GetComponentInParent<Selectable>();
            if (selectable != null && !selectable.interactable)
            {
                return selectable.gameObject;
            }
            int? order = SortingOrder(target.transform);
            GameObject cover = null;
            int? coverOrder = null;
            foreach (Graphic graphic in Object.FindObjectsOfType<Graphic>())
            {
                int? drawn = SortingOrder(graphic.transform);
                if (graphic.m_RaycastTarget && graphic.IsActiveAndEnabled() && drawn != null && (order == null || drawn > order)
                    && (coverOrder == null || drawn > coverOrder) && FullScreen(graphic.transform) && GroupBlocking(graphic.transform) == null)
                {
                    cover = graphic.gameObject;
                    coverOrder = drawn;
                }
            }
            return cover;
        }

        private static GameObject GroupBlocking(Transform t)
        {
            for (; t != null; t = t.parent)
            {
                CanvasGroup group = t.GetComponent<CanvasGroup>();
                if (group != null && group.enabled && !group.blocksRaycasts)
                {
                    return t.gameObject;
                }
            }
            return null;
        }

        /// <summary>The order t is drawn at: its nearest canvas that overrides sorting, else its outermost; null outside any canvas.</summary>
        private static int? SortingOrder(Transform t)
        {
            Canvas outer = null;
            for (; t != null; t = t.parent)
            {
                Canvas canvas = t.GetComponent<Canvas>();
                if (canvas != null && canvas.overrideSorting)
                {
                    return canvas.sortingOrder;
                }
                outer = canvas ?? outer;
            }
            return outer != null ? outer.sortingOrder : (int?)null;
        }

        /// <summary>Whether t and each parent below its canvas (the screen) stretch over the whole of their parent.</summary>
        private static bool FullScreen(Transform t)
        {
            for (; t != null; t = t.parent)
            {
                if (t.GetComponent<Canvas>() != null)
                {
                    return true;
                }
                RectTransform rect = t as RectTransform;
                if (rect == null || rect.m_AnchorMin.x > 0f || rect.m_AnchorMin.y > 0f || rect.m_AnchorMax.x < 1f || rect.m_AnchorMax.y < 1f)
                {
                    return false;
                }
            }
            return false;
        }

        private static Vector2 ScreenPosition(GameObject target)
        {
            Camera camera = Camera.main;
            if (camera == null)
            {
                return Vector2.zero;
            }
            return camera.WorldToScreenPoint(target.transform.position);
        }

        /// <summary>Pointer down to the nearest down handler; returns the pressed object (else the click handler).</summary>
        private static GameObject PressDown(GameObject target, PointerEventData data, ref bool handled)
        {
            GameObject down = FindHandler<IPointerDownHandler>(target);
            if (down != null)
            {
                handled |= Execute<IPointerDownHandler>(down, h => h.OnPointerDown(data));
                return down;
            }
            return FindHandler<IPointerClickHandler>(target);
        }

        /// <summary>The target or its nearest parent with an enabled component that handles T.</summary>
        private static GameObject FindHandler<T>(GameObject target) where T : class, IEventSystemHandler
        {
            for (Transform t = target.transform; t != null; t = t.parent)
            {
                if (Handlers<T>(t.gameObject).Count > 0)
                {
                    return t.gameObject;
                }
            }
            return null;
        }

        /// <summary>Sends to every enabled T component of go (while go is active); exceptions are logged, as Unity.</summary>
        private static bool Execute<T>(GameObject go, Action<T> send) where T : class, IEventSystemHandler
        {
            if (go == null || !go.activeInHierarchy)
            {
                return false;
            }
            List<T> handlers = Handlers<T>(go);
            foreach (T handler in handlers)
            {
                try
                {
                    send(handler);
                }
                catch (Exception e)
                {
                    Debug.LogError(e);
                }
            }
            return handlers.Count > 0;
        }

        private static List<T> Handlers<T>(GameObject go) where T : class, IEventSystemHandler
        {
            var result = new List<T>();
            foreach (Component component in go.m_Components.ToArray())
            {
                T handler = component as T;
                if (handler == null || component.m_Destroyed)
                {
                    continue;
                }
                Behaviour behaviour = component as Behaviour;
                if (behaviour != null && !behaviour.enabled)
                {
                    continue;
                }
                result.Add(handler);
            }
            return result;
        }
    }
}
