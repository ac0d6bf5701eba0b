// Stand-in for UnityEngine.UI.HorizontalLayoutGroup (Unity UI): lays its children out in a row (no layout
// runs here).
namespace UnityEngine.UI
{
    public class HorizontalLayoutGroup : HorizontalOrVerticalLayoutGroup
    {
    }
}
