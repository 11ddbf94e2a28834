using System;
using DG.Tweening;
using UnityEngine;

namespace CustomTween
{
    /// <summary>
    /// A flight from one point to another: the move along the line, an arc over it and a scale,
    /// each read from a curve over the flight (0 to 1); a curve passed to DOPlay overrides the
    /// set's own, and with none the move is straight, flat and unscaled.
    /// </summary>
    public class DOTweenAnimationSet : MonoBehaviour
    {
        public AnimationCurve moveCurve;
        public AnimationCurve arcCurve;
        public AnimationCurve scaleCurve;

        public void DOPlay(Transform target, Vector3 from, Vector3 to, AnimationCurve move, AnimationCurve arc, AnimationCurve scale, float duration, Action onComplete)
        {
            move = move ?? moveCurve;
            arc = arc ?? arcCurve;
            scale = scale ?? scaleCurve;
            float time = 0f;
            DOTween.To(() => time, t =>
            {
                target.position = from + (to - from) * (move != null ? move.Evaluate(t) : t) + Vector3.up * (arc != null ? arc.Evaluate(t) : 0f);
                if (scale != null)
                {
                    target.localScale = Vector3.one * scale.Evaluate(t);
                }
            }, 1f, duration).OnComplete(() =>
            {
                if (onComplete != null)
                {
                    onComplete();
                }
            });
        }
    }
}
