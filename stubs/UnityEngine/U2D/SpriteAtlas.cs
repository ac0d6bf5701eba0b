// Stand-in for UnityEngine.U2D.SpriteAtlas (Unity engine): hands out sprites by name; the loader may
// fill its sprites, and a name it lacks gives a blank sprite of that name.
using System.Collections.Generic;
using UnityEngine;

namespace UnityEngine.U2D
{
    public class SpriteAtlas : Object
    {
        internal List<Sprite> m_Sprites = new List<Sprite>();

        public Sprite GetSprite(string name)
        {
            foreach (Sprite s in m_Sprites)
            {
                if (s != null && s.name == name)
                {
                    return s;
                }
            }
            Sprite blank = new Sprite(name);
            m_Sprites.Add(blank);
            return blank;
        }
    }
}
