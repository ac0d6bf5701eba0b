// Stand-in for UnityEngine.AnimatorControllerParameterType (Unity engine): internal here, as src/ never
// names it; it types the parameters the resource loader fills into an Animator.
namespace UnityEngine
{
    internal enum AnimatorControllerParameterType
    {
        Float = 1,
        Int = 3,
        Bool = 4,
        Trigger = 9,
    }
}
