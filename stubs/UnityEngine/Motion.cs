// Stand-in for UnityEngine.Motion (Unity engine): base of animation clips.
namespace UnityEngine
{
    public class Motion : Object
    {
    }
}
