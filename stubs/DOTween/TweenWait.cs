// Part of the stand-in for DOTween (not DOTween API): the yield instruction WaitForCompletion gives; it
// keeps the coroutine waiting while the tween runs.
using UnityEngine;

namespace DG.Tweening
{
    internal sealed class TweenWait : YieldInstruction
    {
        private readonly Tween m_Tween;

        internal TweenWait(Tween tween)
        {
            m_Tween = tween;
        }

        internal override bool KeepWaiting
        {
            get { return m_Tween != null && m_Tween.active; }
        }
    }
}
