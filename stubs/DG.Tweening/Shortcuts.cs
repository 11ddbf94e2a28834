// Stand-in for DOTween's transform and sprite shortcuts (local move, rotate, fade) and its RotateMode and AxisConstraint.
using UnityEngine;

namespace DG.Tweening
{
    public enum RotateMode
    {
        Fast,
        FastBeyond360
    }

    public enum AxisConstraint
    {
        None = 0,
        X = 2,
        Y = 4,
        Z = 8
    }

    public static partial class ShortcutExtensions
    {
        /// <summary>
        /// The snapping argument is ignored here, unlike DOTween, which rounds the values to whole
        /// numbers when it is true; the start position is read when the tween is made, not when it
        /// starts.
        /// </summary>
        public static Tweener DOLocalMove(this Transform target, Vector3 endValue, float duration, bool snapping = false)
        {
            Vector3 from = target.localPosition;
            return new Tweener(target, duration, t => target.localPosition = from + (endValue - from) * t);
        }

        public static Tweener DOLocalMoveY(this Transform target, float endValue, float duration, bool snapping = false)
        {
            float from = target.localPosition.y;
            return new Tweener(target, duration, t => target.localPosition = new Vector3(target.localPosition.x, from + (endValue - from) * t, target.localPosition.z));
        }

        /// <summary>Turns the euler angles to endValue: Fast by the shortest way on each axis, FastBeyond360 by the whole
        /// difference, full turns included.</summary>
        public static Tweener DORotate(this Transform target, Vector3 endValue, float duration, RotateMode mode = RotateMode.Fast)
        {
            Vector3 from = target.eulerAngles;
            Vector3 by = endValue - from;
            if (mode == RotateMode.Fast) by = new Vector3(Shortest(by.x), Shortest(by.y), Shortest(by.z));
            return new Tweener(target, duration, t =>
            {
                Vector3 e = from + by * t;
                target.rotation = Quaternion.Euler(e.x, e.y, e.z);
            });
        }

        private static float Shortest(float angle)
        {
            angle %= 360f;
            return angle > 180f ? angle - 360f : angle < -180f ? angle + 360f : angle;
        }
    }

    public static class DOTweenModuleSprite
    {
        public static Tweener DOFade(this SpriteRenderer target, float endValue, float duration)
        {
            Color from = target.color;
            return new Tweener(target, duration, t => target.color = new Color(from.r, from.g, from.b, from.a + (endValue - from.a) * t));
        }
    }
}
