// Stand-in for DOTween: tweens run over the stand-in's frames on Time.deltaTime, ease their value, loop, pause and restart, and call OnComplete.
using System;
using UnityEngine;
using Object = UnityEngine.Object;

namespace DG.Tweening
{
    public delegate void TweenCallback();

    public enum Ease
    {
        Linear,
        InOutQuad
    }

    public enum LoopType
    {
        Restart,
        Yoyo
    }

    public abstract class Tween
    {
        internal Func<float, float> easing = t => t;
        internal TweenCallback onComplete;
        internal int loops = 1;
        internal LoopType loopType;
        internal bool autoKill = true;
        private readonly Object m_Target;
        private readonly Action<float> m_Apply;
        private readonly float m_Duration;
        private float m_Elapsed;
        private bool m_Playing = true;

        /// <summary>apply(t) sets the target at t (0 at the start value, 1 at the end value; eased t may go beyond).</summary>
        internal Tween(Object target, float duration, Action<float> apply)
        {
            m_Target = target;
            m_Duration = duration;
            m_Apply = apply;
            EngineLoop.beforeFrame.Add(Step);
        }

        public bool active { get; private set; } = true;

        public void Kill()
        {
            active = false;
        }

        /// <summary>Back to the start values and playing; a killed tween stays dead.</summary>
        internal void Restart()
        {
            if (!active) return;
            m_Elapsed = 0f;
            m_Playing = true;
            m_Apply(easing(0f));
        }

        internal void Pause()
        {
            m_Playing = false;
        }

        private void Step()
        {
            if (!active) return;
            // The target is gone (a destroyed Unity object): the tween dies with it, as in DOTween's safe mode.
            if (!ReferenceEquals(m_Target, null) && !m_Target)
            {
                Kill();
                return;
            }
            EngineLoop.beforeFrame.Add(Step);
            if (!m_Playing) return;
            m_Elapsed += Time.deltaTime;
            float span = m_Duration <= 0f ? 0f : m_Elapsed / m_Duration;
            int loop = (int)span;
            bool done = m_Duration <= 0f || loops >= 0 && loop >= loops;
            float t = done ? 1f : span - loop;
            if (loopType == LoopType.Yoyo && (done ? Math.Max(loops, 1) - 1 : loop) % 2 == 1) t = 1f - t;
            m_Apply(easing(t));
            if (!done) return;
            m_Playing = false;
            if (autoKill) Kill();
            onComplete?.Invoke();
        }
    }

    public class Tweener : Tween
    {
        internal Tweener(Object target, float duration, Action<float> apply) : base(target, duration, apply)
        {
        }
    }

    public static partial class ShortcutExtensions
    {
        public static Tweener DOMove(this Transform target, Vector3 endValue, float duration, bool snapping = false)
        {
            Vector3 from = target.position;
            return new Tweener(target, duration, t => target.position = from + (endValue - from) * t);
        }
    }

    public static class TweenSettingsExtensions
    {
        public static T SetEase<T>(this T t, Ease ease) where T : Tween
        {
            t.easing = ease == Ease.InOutQuad ? x => x < 0.5f ? 2f * x * x : 1f - 2f * (1f - x) * (1f - x) : (Func<float, float>)(x => x);
            return t;
        }

        /// <summary>The curve is read from time 0 to its last key's time over the tween.</summary>
        public static T SetEase<T>(this T t, AnimationCurve animCurve) where T : Tween
        {
            t.easing = x => animCurve.Evaluate(x * animCurve[animCurve.length - 1].time);
            return t;
        }

        /// <summary>loops -1 loops for ever.</summary>
        public static T SetLoops<T>(this T t, int loops, LoopType loopType) where T : Tween
        {
            t.loops = loops;
            t.loopType = loopType;
            return t;
        }

        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween
        {
            t.onComplete = action;
            return t;
        }
    }
}
