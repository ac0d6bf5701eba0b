// Stand-in for UnityEngine.Animation (Unity engine, legacy animation): holds its clips (from the prefab
// data) and which one plays; it moves nothing, but applies the playing clip's active keys as its time
// passes them (Tick, each frame).
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class Animation : Behaviour
    {
        /// <summary>The default clip, played by Play().</summary>
        internal AnimationClip m_Clip;
        /// <summary>Every clip the component knows by name (the default clip may be among them or not).</summary>
        internal List<AnimationClip> m_Clips = new List<AnimationClip>();

        internal AnimationClip m_Playing;
        internal bool m_IsPlaying;
        private float m_Time;

        public AnimationClip clip
        {
            get { return m_Clip; }
            set { m_Clip = value; }
        }

        /// <summary>The clip last started by Play (it stays current after Stop).</summary>
        internal AnimationClip playingClip
        {
            get { return m_Playing; }
        }

        public AnimationClip GetClip(string name)
        {
            if (m_Clips != null)
            {
                foreach (AnimationClip c in m_Clips)
                {
                    if (c != null && c.name == name)
                    {
                        return c;
                    }
                }
            }
            if (m_Clip != null && m_Clip.name == name)
            {
                return m_Clip;
            }
            return null;
        }

        /// <summary>Plays the default clip; false when there is none.</summary>
        public bool Play()
        {
            return PlayClip(m_Clip);
        }

        /// <summary>Plays the named clip; false when the component has no clip of that name.</summary>
        public bool Play(string animation)
        {
            return PlayClip(GetClip(animation));
        }

        public void Stop()
        {
            m_IsPlaying = false;
        }

        public void Sample()
        {
        }

        private bool PlayClip(AnimationClip c)
        {
            if (c == null)
            {
                return false;
            }
            m_Playing = c;
            m_IsPlaying = true;
            m_Time = 0f;
            return true;
        }

        /// <summary>One frame of the playing clip: the active keys its time passes are applied.</summary>
        internal void Tick(float deltaTime)
        {
            if (!m_IsPlaying || !WorldQuery.IsLive(this))
            {
                return;
            }
            float before = m_Time;
            m_Time += deltaTime;
            AnimationClip.ApplyKeys(m_Playing.m_Keys, transform, before, m_Time);
        }
    }
}
