// Stand-in for UnityEngine.Input (Unity engine): keys pressed by the host through Engine.PressKey, which
// count as pressed and released during the next frame. Touches come through the EventSystems stand-in.
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Input
    {
        private static readonly HashSet<KeyCode> s_Pending = new HashSet<KeyCode>();
        private static readonly HashSet<KeyCode> s_ThisFrame = new HashSet<KeyCode>();
        private static bool s_MultiTouchEnabled = true;

        public static bool multiTouchEnabled
        {
            get { return s_MultiTouchEnabled; }
            set { s_MultiTouchEnabled = value; }
        }

        public static bool GetKeyDown(KeyCode key)
        {
            return s_ThisFrame.Contains(key);
        }

        public static bool GetKeyUp(KeyCode key)
        {
            return s_ThisFrame.Contains(key);
        }

        internal static void Press(KeyCode key)
        {
            s_Pending.Add(key);
        }

        internal static void BeginFrame()
        {
            s_ThisFrame.Clear();
            s_ThisFrame.UnionWith(s_Pending);
            s_Pending.Clear();
        }

        internal static void EndFrame()
        {
            s_ThisFrame.Clear();
        }

        internal static void Reset()
        {
            s_Pending.Clear();
            s_ThisFrame.Clear();
            s_MultiTouchEnabled = true;
        }
    }
}
