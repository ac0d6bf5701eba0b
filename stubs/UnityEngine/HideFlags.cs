// Stand-in for UnityEngine.HideFlags (Unity engine): editor visibility flags of an object; kept, no effect.
namespace UnityEngine
{
    public enum HideFlags
    {
        HideAndDontSave = 61
    }
}
