// Stand-in for UnityEngine.UI.RawImage (Unity UI): shows a texture; keeps the texture and the UV
// rectangle (the whole texture, (0, 0, 1, 1), by default).
namespace UnityEngine.UI
{
    public class RawImage : MaskableGraphic
    {
        [SerializeField]
        private Texture m_Texture;

        [SerializeField]
        private Rect m_UVRect = WholeTexture();

        public Texture texture
        {
            get { return m_Texture; }
            set { m_Texture = value; }
        }

        public Rect uvRect
        {
            get { return m_UVRect; }
            set { m_UVRect = value; }
        }

        private static Rect WholeTexture()
        {
            Rect rect = default(Rect);
            rect.width = 1f;
            rect.height = 1f;
            return rect;
        }
    }
}
