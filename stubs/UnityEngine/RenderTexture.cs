// Stand-in for UnityEngine.RenderTexture (Unity engine): a render target with a size and no pixels.
namespace UnityEngine
{
    public class RenderTexture : Texture
    {
        internal RenderTexture()
        {
        }
    }
}
