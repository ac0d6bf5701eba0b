// Stand-in for UnityEngine.RigidbodyType2D (Unity engine): the kind of a 2D body.
namespace UnityEngine
{
    public enum RigidbodyType2D
    {
        Dynamic = 0,
        Kinematic = 1,
    }
}
