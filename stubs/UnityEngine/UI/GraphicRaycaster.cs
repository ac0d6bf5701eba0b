// Stand-in for UnityEngine.UI.GraphicRaycaster (Unity UI): finds the UI graphics under a pointer; here
// InputDriver is told the object, so it only has to exist (UIWindowBase requires it).
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public class GraphicRaycaster : BaseRaycaster
    {
    }
}
