// Stand-in for UnityEngine.AudioClip (Unity engine): a sound asset known by name and length; src/ never
// names it, but the resource loader hands out blank ones for missing art.
namespace UnityEngine
{
    internal sealed class AudioClip : Object
    {
        internal AudioClip()
        {
        }
    }
}
