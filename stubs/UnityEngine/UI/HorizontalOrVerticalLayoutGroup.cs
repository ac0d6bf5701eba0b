// Stand-in for UnityEngine.UI.HorizontalOrVerticalLayoutGroup (Unity UI): a row or column layout; keeps
// the spacing between children.
namespace UnityEngine.UI
{
    public abstract class HorizontalOrVerticalLayoutGroup : LayoutGroup
    {
        [SerializeField]
        private float m_Spacing;

        public float spacing
        {
            get { return m_Spacing; }
            set { m_Spacing = value; }
        }
    }
}
