// Stand-in for DG.Tweening.DOTween (DOTween): the global controls; only KillAll is used.
namespace DG.Tweening
{
    public static class DOTween
    {
        public static int KillAll(bool complete = false)
        {
            return TweenManager.KillAll(complete);
        }
    }
}
