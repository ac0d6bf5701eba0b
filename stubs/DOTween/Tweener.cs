// Stand-in for DG.Tweening.Tweener (DOTween): a tween of one value from a start to an end.
namespace DG.Tweening
{
    public abstract class Tweener : Tween
    {
        internal Tweener(float duration) : base(duration)
        {
        }
    }
}
