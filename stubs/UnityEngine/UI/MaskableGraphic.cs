// Stand-in for UnityEngine.UI.MaskableGraphic (Unity UI): a Graphic that masks can clip; the base of
// Image, RawImage and Text.
namespace UnityEngine.UI
{
    public abstract class MaskableGraphic : Graphic
    {
    }
}
