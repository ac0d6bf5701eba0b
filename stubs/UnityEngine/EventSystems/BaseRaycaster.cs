// Stand-in for UnityEngine.EventSystems.BaseRaycaster (Unity UI): the base of the raycasters that find
// what a pointer touches. Here InputDriver is told the object directly, so it casts nothing.
namespace UnityEngine.EventSystems
{
    public abstract class BaseRaycaster : UIBehaviour
    {
    }
}
