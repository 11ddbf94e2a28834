// Stand-in for DOTween.To: tweens any value through a getter and a setter; the start value is read on the first frame.
using System;
using UnityEngine;
using Object = UnityEngine.Object;

namespace DG.Tweening.Core
{
    public delegate T DOGetter<out T>();
    public delegate void DOSetter<in T>(T pNewValue);
}

namespace DG.Tweening
{
    using DG.Tweening.Core;

    public static class DOTween
    {
        public static Tweener To(DOGetter<float> getter, DOSetter<float> setter, float endValue, float duration)
        {
            return To(getter, setter, duration, (from, t) => from + (endValue - from) * t);
        }

        public static Tweener To(DOGetter<Vector2> getter, DOSetter<Vector2> setter, Vector2 endValue, float duration)
        {
            return To(getter, setter, duration, (from, t) => from + (endValue - from) * t);
        }

        /// <summary>The target is the Unity object the setter belongs to, when it is one.</summary>
        private static Tweener To<T>(DOGetter<T> getter, DOSetter<T> setter, float duration, Func<T, float, T> lerp)
        {
            bool started = false;
            T from = default(T);
            return new Tweener(setter.Target as Object, duration, t =>
            {
                if (!started)
                {
                    started = true;
                    from = getter();
                }
                setter(lerp(from, t));
            });
        }
    }
}
