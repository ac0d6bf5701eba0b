// Stand-in for UnityEngine.UI.VerticalLayoutGroup (Unity UI): lays its children out in a column (no layout
// runs here).
namespace UnityEngine.UI
{
    public class VerticalLayoutGroup : HorizontalOrVerticalLayoutGroup
    {
    }
}
