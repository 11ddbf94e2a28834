// Stand-in for DOTween: tweens run over the stand-in's frames on Time.deltaTime, ease their value and call OnComplete.
using System;
using UnityEngine;

namespace DG.Tweening
{
    public delegate void TweenCallback();

    public enum Ease
    {
        Linear,
        InOutQuad
    }

    public abstract class Tween
    {
        internal Ease ease = Ease.Linear;
        internal TweenCallback onComplete;
        private readonly float m_Duration;
        private float m_Elapsed;

        internal Tween(float duration)
        {
            m_Duration = duration;
            EngineLoop.beforeFrame.Add(Step);
        }

        public bool active { get; private set; } = true;

        public void Kill()
        {
            active = false;
        }

        /// <summary>The target is gone (a destroyed Unity object): the tween dies with it, as in DOTween's safe mode.</summary>
        protected abstract bool TargetGone();

        protected abstract void Apply(float t);

        private void Step()
        {
            if (!active) return;
            if (TargetGone())
            {
                Kill();
                return;
            }
            m_Elapsed += Time.deltaTime;
            float t = m_Duration <= 0f ? 1f : Mathf.Clamp01(m_Elapsed / m_Duration);
            Apply(ease == Ease.InOutQuad ? (t < 0.5f ? 2f * t * t : 1f - 2f * (1f - t) * (1f - t)) : t);
            if (t < 1f)
            {
                EngineLoop.beforeFrame.Add(Step);
                return;
            }
            active = false;
            onComplete?.Invoke();
        }
    }

    public abstract class Tweener : Tween
    {
        internal Tweener(float duration) : base(duration)
        {
        }
    }

    /// <summary>Moves a transform's position from where it was when the tween was made.</summary>
    internal sealed class MoveTweener : Tweener
    {
        private readonly Transform m_Target;
        private readonly Vector3 m_From;
        private readonly Vector3 m_To;

        internal MoveTweener(Transform target, Vector3 to, float duration) : base(duration)
        {
            m_Target = target;
            m_From = target.position;
            m_To = to;
        }

        protected override bool TargetGone()
        {
            return !m_Target;
        }

        protected override void Apply(float t)
        {
            m_Target.position = m_From + (m_To - m_From) * t;
        }
    }

    public static class ShortcutExtensions
    {
        public static Tweener DOMove(this Transform target, Vector3 endValue, float duration, bool snapping = false)
        {
            return new MoveTweener(target, endValue, duration);
        }
    }

    public static class TweenSettingsExtensions
    {
        public static T SetEase<T>(this T t, Ease ease) where T : Tween
        {
            t.ease = ease;
            return t;
        }

        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween
        {
            t.onComplete = action;
            return t;
        }
    }
}
