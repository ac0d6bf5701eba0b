/*
 * Loads each sprite atlas from Resources at "UI/Atlas/" plus its enum name, for example
 * "UI/Atlas/Game", on first request, and caches it per type.
 */
using System.Collections.Generic;

using UnityEngine;
using UnityEngine.UI;
using UnityEngine.U2D;

public class UGUIAtlas
{
    public enum AtlasType
    {
        Game
    }

    private static Dictionary<AtlasType, SpriteAtlas> atlas = new Dictionary<AtlasType, SpriteAtlas>();

    public static Sprite GetSprite(AtlasType type, string name)
    {
        if (!atlas.ContainsKey(type))
        {
            // A failed load caches null, so this and every later GetSprite for that type throw
            // NullReferenceException.
            atlas[type] = Resources.Load<SpriteAtlas>("UI/Atlas/" + type.ToString());
        }

        return atlas[type].GetSprite(name);
    }    
}
