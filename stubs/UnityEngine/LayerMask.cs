// Stand-in for UnityEngine.LayerMask (Unity engine): a bit mask of layers, with the project's layer
// table (Unity's built-in layers 0..5 and the game's own from 8 on).
namespace UnityEngine
{
    public struct LayerMask
    {
        /// <summary>Layer names by index; an empty entry is an unused layer.</summary>
        internal static readonly string[] s_LayerNames = new string[]
        {
            "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI", "", "",
            "Character", "OnlyDefault", "LevelObstacle", "LevelItem", "PlugDrag", "Treature", "Lava",
        };

        private int m_Mask;

        public static int NameToLayer(string layerName)
        {
            if (string.IsNullOrEmpty(layerName))
            {
                return -1;
            }
            for (int i = 0; i < s_LayerNames.Length; i++)
            {
                if (s_LayerNames[i] == layerName)
                {
                    return i;
                }
            }
            return -1;
        }

        public static implicit operator LayerMask(int intVal)
        {
            LayerMask mask = new LayerMask();
            mask.m_Mask = intVal;
            return mask;
        }

        public static implicit operator int(LayerMask mask)
        {
            return mask.m_Mask;
        }
    }
}
