// Stand-in for UnityEngine.EventSystems.UIBehaviour (Unity UI): the base MonoBehaviour of every UI
// component. Unity's protected Awake/OnEnable/... overrides are not needed here.
namespace UnityEngine.EventSystems
{
    public abstract class UIBehaviour : MonoBehaviour
    {
        /// <summary>Unity's IsActive(): enabled and the object active in the hierarchy.</summary>
        internal bool IsActiveAndEnabled()
        {
            return enabled && gameObject.activeInHierarchy;
        }
    }
}
