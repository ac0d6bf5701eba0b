// Stand-in for DG.Tweening.Tween (DOTween): a running animation of a value over a duration, advanced each
// frame by TweenManager with DOTween's default ease (OutQuad); OnComplete runs when it ends.
using System;
using UnityEngine;

namespace DG.Tweening
{
    public abstract class Tween
    {
        internal float duration;
        internal float elapsed;
        internal bool started;
        internal bool active = true;
        internal bool complete;
        internal TweenCallback onComplete;

        internal Tween(float duration)
        {
            this.duration = duration;
        }

        /// <summary>The object animated; a destroyed one kills the tween (DOTween's safe mode).</summary>
        internal abstract UnityEngine.Object Target { get; }

        /// <summary>Reads the start value (on the tween's first frame, as DOTween does).</summary>
        internal abstract void Begin();

        /// <summary>Sets the value for eased progress t in [0, 1].</summary>
        internal abstract void Apply(float t);

        /// <summary>Advances by deltaTime; returns false once the tween is over (completed or killed).</summary>
        internal bool Advance(float deltaTime)
        {
            if (!active)
            {
                return false;
            }
            if (Target == null)
            {
                active = false;
                return false;
            }
            if (!started)
            {
                started = true;
                Begin();
            }
            elapsed += deltaTime;
            if (elapsed < duration)
            {
                float t = elapsed / duration;
                Apply(1f - (1f - t) * (1f - t));
                return true;
            }
            Complete();
            return false;
        }

        /// <summary>Jumps to the end and runs OnComplete (an exception there is logged, as DOTween does).</summary>
        internal void Complete()
        {
            if (!active)
            {
                return;
            }
            if (Target != null)
            {
                if (!started)
                {
                    started = true;
                    Begin();
                }
                Apply(1f);
            }
            active = false;
            complete = true;
            if (onComplete != null)
            {
                try
                {
                    onComplete();
                }
                catch (Exception e)
                {
                    Debug.LogError(e);
                }
            }
        }

        internal void Kill()
        {
            active = false;
        }
    }
}
