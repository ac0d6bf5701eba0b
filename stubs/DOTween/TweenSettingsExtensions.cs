// Stand-in for DG.Tweening.TweenSettingsExtensions (DOTween): the chained settings of a tween; only
// OnComplete is used.
namespace DG.Tweening
{
    public static class TweenSettingsExtensions
    {
        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween
        {
            t.onComplete = action;
            return t;
        }
    }
}
