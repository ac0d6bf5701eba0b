// Stand-in for UnityEngine.Font (Unity engine): a font asset known by name only.
namespace UnityEngine
{
    public sealed class Font : Object
    {
        internal Font()
        {
        }
    }
}
