// Stand-in for UnityEngine.ParticleSystem (Unity engine): emits nothing; keeps its duration (default 1 s)
// and a playing flag.
namespace UnityEngine
{
    public sealed class ParticleSystem : Component
    {
        internal float m_Duration = 1f;

        public ParticleSystem.MainModule main
        {
            get { return new ParticleSystem.MainModule(this); }
        }

        /// <summary>A view on the system's main settings; writing through it changes the system.</summary>
        public struct MainModule
        {
            private readonly ParticleSystem m_System;

            internal MainModule(ParticleSystem system)
            {
                m_System = system;
            }

            public float duration
            {
                get { return m_System != null ? m_System.m_Duration : 0f; }
                set
                {
                    if (m_System != null)
                    {
                        m_System.m_Duration = value;
                    }
                }
            }
        }
    }
}
