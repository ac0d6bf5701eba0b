// Stand-in for UnityEngine.MeshRenderer (Unity engine): a renderer of a mesh (Spine draws through it).
namespace UnityEngine
{
    public class MeshRenderer : Renderer
    {
    }
}
