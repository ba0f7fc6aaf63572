// Stand-in for the DOTween plugin: Tween, one running tween (written from its callers in src/).
using System;

namespace DG.Tweening
{
    public class Tween
    {
        internal readonly UnityEngine.Object target;
        internal readonly bool hasTarget;
        internal readonly float duration;
        internal float elapsed;
        internal Ease ease = Ease.OutQuad;
        internal TweenCallback onComplete;
        internal Action begin, flip;
        internal Action<float> apply;

        internal Tween(UnityEngine.Object target, float duration)
        {
            this.target = target;
            this.hasTarget = !ReferenceEquals(target, null);
            this.duration = duration;
        }

        /// <summary>Advances the tween by dt seconds; false once it has ended (or its target is gone).</summary>
        internal bool Step(float dt)
        {
            if (hasTarget && target == null)
            {
                return false;
            }
            if (begin != null)
            {
                begin();
                begin = null;
            }
            elapsed += dt;
            float t = duration > 0 ? Math.Min(1f, elapsed / duration) : 1f;
            apply(Eased(t));
            if (t < 1f)
            {
                return true;
            }
            if (onComplete != null)
            {
                onComplete();
            }
            return false;
        }

        float Eased(float t)
        {
            switch (ease)
            {
                case Ease.Linear: return t;
                case Ease.InOutCubic: return t < 0.5f ? 4 * t * t * t : 1 - (float)Math.Pow(2 - 2 * t, 3) / 2;
                case Ease.OutQuart: return 1 - (float)Math.Pow(1 - t, 4);
                default: return 1 - (1 - t) * (1 - t);
            }
        }
    }
}
