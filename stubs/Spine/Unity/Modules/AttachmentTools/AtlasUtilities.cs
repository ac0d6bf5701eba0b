// Stand-in for Spine.Unity.Modules.AttachmentTools.AtlasUtilities (spine-unity 3.6/3.7): atlas helpers;
// only Material.ToSpineAtlasPage is used (a page drawn by that material).
using UnityEngine;

namespace Spine.Unity.Modules.AttachmentTools
{
    public static class AtlasUtilities
    {
        public static AtlasPage ToSpineAtlasPage(this Material m)
        {
            return new AtlasPage { name = m.name, rendererObject = m };
        }
    }
}
