// Stand-in for UnityEngine.UI.LayoutGroup (Unity UI): the base of the components that arrange their
// children. No layout runs here.
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public abstract class LayoutGroup : UIBehaviour
    {
    }
}
