// Stand-in for UnityEngine.UI.RectMask2D (Unity UI): clips its children to its rectangle; nothing is
// drawn here, so it only marks the object (ParticleMask looks it up).
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public class RectMask2D : UIBehaviour
    {
    }
}
