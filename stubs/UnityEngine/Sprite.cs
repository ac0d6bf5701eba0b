// Stand-in for UnityEngine.Sprite (Unity engine): a named sprite over a texture (a blank one named
// like the sprite unless the loader gives it one).
namespace UnityEngine
{
    public sealed class Sprite : Object
    {
        internal Texture2D m_Texture;
        internal Rect m_Rect = new Rect(0f, 0f, 1f, 1f);

        internal Sprite()
        {
        }

        internal Sprite(string spriteName)
        {
            name = spriteName;
        }

        public Texture2D texture
        {
            get
            {
                if (m_Texture == null)
                {
                    m_Texture = new Texture2D((int)m_Rect.width, (int)m_Rect.height);
                    m_Texture.name = name;
                }
                return m_Texture;
            }
        }
    }
}
