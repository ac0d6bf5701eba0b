// Stand-in for Spine.AtlasPage (spine-csharp 3.6/3.7): one texture page of an atlas; here it holds the
// material that draws it.
namespace Spine
{
    public class AtlasPage
    {
        internal string name;

        /// <summary>The UnityEngine.Material of the page (spine-unity keeps it here).</summary>
        internal object rendererObject;

        internal AtlasPage()
        {
        }
    }
}
