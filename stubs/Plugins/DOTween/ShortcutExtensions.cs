// Stand-in for the DOTween plugin: ShortcutExtensions, the Transform tweens DOMove, DOScale, DORotate, DOLookAt... (written from its callers in src/).
using UnityEngine;

namespace DG.Tweening
{
    public static class ShortcutExtensions
    {
        static Vector3 Lerp(Vector3 a, Vector3 b, float t)
        {
            return a + (b - a) * t;
        }

        static float Lerp(float a, float b, float t)
        {
            return a + (b - a) * t;
        }

        /// <summary>
        /// The snapping argument is ignored by each move in this stub, unlike DOTween, which rounds
        /// the tweened values to whole numbers when it is true.
        /// </summary>
        public static Tweener DOMove(this Transform target, Vector3 endValue, float duration, bool snapping = false)
        {
            return DOTween.Add(target, () => target.position, v => target.position = v, endValue, duration, Lerp);
        }

        public static Tweener DOMoveY(this Transform target, float endValue, float duration, bool snapping = false)
        {
            return DOTween.Add(target, () => target.position.y, v => { Vector3 p = target.position; p.y = v; target.position = p; }, endValue, duration, Lerp);
        }

        public static Tweener DOLocalMove(this Transform target, Vector3 endValue, float duration, bool snapping = false)
        {
            return DOTween.Add(target, () => target.localPosition, v => target.localPosition = v, endValue, duration, Lerp);
        }

        public static Tweener DOLocalMoveX(this Transform target, float endValue, float duration, bool snapping = false)
        {
            return DOTween.Add(target, () => target.localPosition.x, v => { Vector3 p = target.localPosition; p.x = v; target.localPosition = p; }, endValue, duration, Lerp);
        }

        public static Tweener DOScale(this Transform target, Vector3 endValue, float duration)
        {
            return DOTween.Add(target, () => target.localScale, v => target.localScale = v, endValue, duration, Lerp);
        }

        public static Tweener DOScaleX(this Transform target, float endValue, float duration)
        {
            return DOTween.Add(target, () => target.localScale.x, v => { Vector3 s = target.localScale; s.x = v; target.localScale = s; }, endValue, duration, Lerp);
        }

        public static Tweener DOScaleY(this Transform target, float endValue, float duration)
        {
            return DOTween.Add(target, () => target.localScale.y, v => { Vector3 s = target.localScale; s.y = v; target.localScale = s; }, endValue, duration, Lerp);
        }

        /// <summary>Turns by the shortest way to the given euler angles.</summary>
        public static Tweener DORotate(this Transform target, Vector3 endValue, float duration)
        {
            return DOTween.Add(target, () => target.rotation, v => target.rotation = v, Quaternion.Euler(endValue), duration, Quaternion.Slerp);
        }

        /// <summary>
        /// The axisConstraint and up arguments are ignored here: the look always uses the world's
        /// up. DOTween keeps the constrained axis and uses up as the look's up direction.
        /// </summary>
        public static Tweener DOLookAt(this Transform target, Vector3 towards, float duration, AxisConstraint axisConstraint = AxisConstraint.None, Vector3? up = null)
        {
            Vector3 forward = towards - target.position;
            Quaternion end = forward == Vector3.zero ? target.rotation : Quaternion.LookRotation(forward);
            return DOTween.Add(target, () => target.rotation, v => target.rotation = v, end, duration, Quaternion.Slerp);
        }
    }
}
