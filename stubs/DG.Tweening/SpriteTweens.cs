// Stand-in for DOTween's sprite colour tween, its start delay and its kill-by-target shortcut.
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    public static class SpriteTweens
    {
        public static Tweener DOColor(this SpriteRenderer target, Color endValue, float duration)
        {
            Color from = target.color;
            return new Tweener(target, duration, t => target.color = new Color(from.r + (endValue.r - from.r) * t,
                from.g + (endValue.g - from.g) * t, from.b + (endValue.b - from.b) * t, from.a + (endValue.a - from.a) * t));
        }

        /// <summary>Kills the tweens running on the target (they stop where they are).</summary>
        public static int DOKill(this Component target, bool complete = false)
        {
            List<Tween> tweens = Tween.live.FindAll(t => t.active && ReferenceEquals(t.m_Target, target));
            tweens.ForEach(t => t.Kill());
            return tweens.Count;
        }

        /// <summary>The tween starts after delay seconds.</summary>
        public static T SetDelay<T>(this T t, float delay) where T : Tween
        {
            t.delay = delay;
            return t;
        }
    }
}
