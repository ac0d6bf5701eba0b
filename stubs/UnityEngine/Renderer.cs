// Stand-in for UnityEngine.Renderer (Unity engine): what a renderer holds (materials, sorting); it
// draws nothing. Reading material gives this renderer its own copy of the shared material, as Unity does.
namespace UnityEngine
{
    public class Renderer : Component
    {
        internal Material m_SharedMaterial;
        internal Material m_Material;
        internal int m_SortingOrder;

        public Material material
        {
            get
            {
                if (m_Material == null)
                {
                    m_Material = m_SharedMaterial != null ? new Material(m_SharedMaterial) : new Material();
                    m_SharedMaterial = m_Material;
                }
                return m_Material;
            }
            set
            {
                m_Material = value;
                m_SharedMaterial = value;
            }
        }

        public int sortingOrder
        {
            get { return m_SortingOrder; }
            set { m_SortingOrder = value; }
        }
    }
}
