// Part of the stand-in for DOTween (not DOTween API): the tween DOScale makes, from the transform's
// localScale when it starts to the end value.
using UnityEngine;

namespace DG.Tweening
{
    internal sealed class ScaleTweener : Tweener
    {
        private readonly Transform m_Target;
        private readonly Vector3 m_End;
        private Vector3 m_Start;

        internal ScaleTweener(Transform target, Vector3 end, float duration) : base(duration)
        {
            m_Target = target;
            m_End = end;
        }

        internal override Object Target
        {
            get { return m_Target; }
        }

        internal override void Begin()
        {
            m_Start = m_Target.localScale;
        }

        internal override void Apply(float t)
        {
            m_Target.localScale = Vector3.Lerp(m_Start, m_End, t);
        }
    }
}
