// Stand-in for DOTween Pro's DOTweenAnimation component (and its base ABSAnimationComponent): a move, local move, rotation, scale or sprite fade set up on the object, made in Start or on a restart.
using System;
using DG.Tweening.Core;

namespace DG.Tweening.Core
{
    public enum DOTweenAnimationType
    {
        Move,
        LocalMove,
        Rotate,
        Fade,
        Scale
    }

    public abstract class ABSAnimationComponent : UnityEngine.MonoBehaviour
    {
        [NonSerialized]
        public Tween tween;

        /// <summary>Nothing happens before the tween is made (Start), or once it is killed.</summary>
        public virtual void DORestart()
        {
            if (tween != null) tween.Restart();
        }

        public virtual void DOPause()
        {
            if (tween != null) tween.Pause();
        }
    }
}

namespace DG.Tweening
{
    public class DOTweenAnimation : ABSAnimationComponent
    {
        public DOTweenAnimationType animationType;
        public float duration = 1f;
        public int loops = 1;
        public LoopType loopType;
        public string id = string.Empty;
        public bool autoPlay = true;
        public bool autoKill = true;
        public UnityEngine.Vector3 endValueV3;
        public float endValueFloat;

        private void Start()
        {
            if (tween == null) Make();
        }

        private void Make()
        {
            switch (animationType)
            {
                case DOTweenAnimationType.LocalMove:
                    tween = transform.DOLocalMove(endValueV3, duration);
                    break;
                case DOTweenAnimationType.Rotate:
                    tween = transform.DORotate(endValueV3, duration);
                    break;
                case DOTweenAnimationType.Scale:
                    UnityEngine.Vector3 from = transform.localScale;
                    tween = new Tweener(transform, duration, t => transform.localScale = from + (endValueV3 - from) * t);
                    break;
                case DOTweenAnimationType.Fade:
                    tween = GetComponent<UnityEngine.SpriteRenderer>().DOFade(endValueFloat, duration);
                    break;
                default:
                    tween = transform.DOMove(endValueV3, duration);
                    break;
            }
            tween.SetLoops(loops, loopType).autoKill = autoKill;
            if (!autoPlay) tween.Pause();
        }

        /// <summary>Restarts the tweens of this object's animations that have the id (made first if Start has not run).</summary>
        public void DORestartById(string id)
        {
            foreach (DOTweenAnimation animation in GetComponents<DOTweenAnimation>())
            {
                if (animation.id != id) continue;
                if (animation.tween == null) animation.Make();
                animation.DORestart();
            }
        }
    }
}
