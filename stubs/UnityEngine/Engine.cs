// Stand-in for the Unity engine's player loop: not Unity API. Only the host (example/) and the tests
// call it, to advance frames and to register the builders of the engine scenes; nothing in src/ does.
using System;

namespace UnityEngine
{
    public static class Engine
    {
        /// <summary>Raised once a frame, after LateUpdate, with the frame's scaled delta time (tweens run on it).</summary>
        internal static event Action<float> Ticked;

        /// <summary>Advances the game by one frame of the given length in seconds.</summary>
        public static void Step(float seconds)
        {
            Ticked?.Invoke(seconds);
        }
    }
}
