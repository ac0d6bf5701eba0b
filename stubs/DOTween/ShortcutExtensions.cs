// Stand-in for DG.Tweening.ShortcutExtensions (DOTween): the tween shortcuts on engine objects; only
// Transform.DOScale is used. The tween starts on the next frame.
using UnityEngine;

namespace DG.Tweening
{
    public static class ShortcutExtensions
    {
        public static Tweener DOScale(this Transform target, Vector3 endValue, float duration)
        {
            return TweenManager.Add(new ScaleTweener(target, endValue, duration));
        }

        public static Tweener DOScale(this Transform target, float endValue, float duration)
        {
            return TweenManager.Add(new ScaleTweener(target, new Vector3(endValue, endValue, endValue), duration));
        }
    }
}
