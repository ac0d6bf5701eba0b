// Stand-in for UnityEngine.AnimationClip (Unity engine): a named clip with a length (from the prefab
// data); of its curves it holds only the keys that set objects active or inactive (m_IsActive).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class AnimationClip : Motion
    {
        /// <summary>
        /// A key of an m_IsActive curve: at its time, the object at its path (from the animated object, ""
        /// for itself) turns active or inactive.
        /// </summary>
        [Serializable]
        internal sealed class ActiveKey
        {
            public float time;
            public string path = "";
            public bool active;
        }

        internal float m_Length;
        internal List<AnimationClip.ActiveKey> m_Keys = new List<AnimationClip.ActiveKey>();

        public float length
        {
            get { return m_Length; }
        }

        /// <summary>Applies the keys whose time is in [from, to) to the objects under the animated object.</summary>
        internal static void ApplyKeys(List<AnimationClip.ActiveKey> keys, Transform animated, float from, float to)
        {
            if (keys == null)
            {
                return;
            }
            foreach (AnimationClip.ActiveKey key in keys)
            {
                Transform target = key.time >= from && key.time < to ? animated.Find(key.path ?? "") : null;
                if (target != null)
                {
                    target.gameObject.SetActive(key.active);
                }
            }
        }
    }
}
