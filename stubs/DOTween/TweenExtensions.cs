// Stand-in for DG.Tweening.TweenExtensions (DOTween): the controls of a running tween; only
// WaitForCompletion is used, which a coroutine yields to wait until the tween is completed or killed.
using UnityEngine;

namespace DG.Tweening
{
    public static class TweenExtensions
    {
        public static YieldInstruction WaitForCompletion(this Tween t)
        {
            return new TweenWait(t);
        }
    }
}
