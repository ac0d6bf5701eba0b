// Stand-in for UnityEngine.SpriteRenderer (Unity engine): holds its sprite, size, colour and flip.
namespace UnityEngine
{
    public sealed class SpriteRenderer : Renderer
    {
        internal Sprite m_Sprite;
        internal Vector2 m_Size = new Vector2(1f, 1f);
        internal Color m_Color = Color.white;

        public Sprite sprite
        {
            get { return m_Sprite; }
            set { m_Sprite = value; }
        }

        public Vector2 size
        {
            get { return m_Size; }
            set { m_Size = value; }
        }

        public Color color
        {
            get { return m_Color; }
            set { m_Color = value; }
        }
    }
}
