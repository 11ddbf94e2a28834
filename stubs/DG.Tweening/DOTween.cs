// Stand-in for DOTween.To: tweens any value through a getter and a setter; the start value is read on the first frame.
using UnityEngine;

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
            return new ValueTweener<float>(getter, setter, endValue, duration, (a, b, t) => a + (b - a) * t);
        }

        public static Tweener To(DOGetter<Vector2> getter, DOSetter<Vector2> setter, Vector2 endValue, float duration)
        {
            return new ValueTweener<Vector2>(getter, setter, endValue, duration, (a, b, t) => a + (b - a) * t);
        }
    }

    internal sealed class ValueTweener<T> : Tweener
    {
        private readonly DOGetter<T> m_Getter;
        private readonly DOSetter<T> m_Setter;
        private readonly T m_To;
        private readonly System.Func<T, T, float, T> m_Lerp;
        private bool m_Started;
        private T m_From;

        internal ValueTweener(DOGetter<T> getter, DOSetter<T> setter, T to, float duration, System.Func<T, T, float, T> lerp) : base(duration)
        {
            m_Getter = getter;
            m_Setter = setter;
            m_To = to;
            m_Lerp = lerp;
        }

        protected override bool TargetGone()
        {
            return false;
        }

        protected override void Apply(float t)
        {
            if (!m_Started)
            {
                m_Started = true;
                m_From = m_Getter();
            }
            m_Setter(m_Lerp(m_From, m_To, t));
        }
    }
}
