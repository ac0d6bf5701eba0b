// Stand-in for UnityEngine.UI.Slider (Unity UI): keeps its value, clamped to [min, max] (0 to 1 unless
// the prefab sets m_MinValue / m_MaxValue).
namespace UnityEngine.UI
{
    public class Slider : Selectable
    {
        [SerializeField]
        private float m_MinValue = 0f;

        [SerializeField]
        private float m_MaxValue = 1f;

        [SerializeField]
        private float m_Value;

        public float value
        {
            get { return m_Value; }
            set { m_Value = value < m_MinValue ? m_MinValue : value > m_MaxValue ? m_MaxValue : value; }
        }
    }
}
