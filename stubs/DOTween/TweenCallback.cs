// Stand-in for DG.Tweening.TweenCallback (DOTween): the callback OnComplete takes.
namespace DG.Tweening
{
    public delegate void TweenCallback();
}
