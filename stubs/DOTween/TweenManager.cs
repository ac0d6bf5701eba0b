// Part of the stand-in for DOTween (not DOTween API): the running tweens, advanced once a frame by the
// engine stand-in's frame loop (Engine.Ticked, scaled time).
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    internal static class TweenManager
    {
        private static readonly List<Tween> Running = new List<Tween>();

        static TweenManager()
        {
            Engine.Ticked += Update;
        }

        internal static T Add<T>(T tween) where T : Tween
        {
            Running.Add(tween);
            return tween;
        }

        private static void Update(float deltaTime)
        {
            foreach (Tween tween in Running.ToArray())
            {
                if (!tween.Advance(deltaTime))
                {
                    Running.Remove(tween);
                }
            }
        }

        /// <summary>Stops every running tween, completing it first if asked; returns how many.</summary>
        internal static int KillAll(bool complete)
        {
            Tween[] tweens = Running.ToArray();
            Running.Clear();
            int count = 0;
            foreach (Tween tween in tweens)
            {
                if (!tween.active)
                {
                    continue;
                }
                if (complete)
                {
                    tween.Complete();
                }
                tween.Kill();
                count++;
            }
            return count;
        }
    }
}
