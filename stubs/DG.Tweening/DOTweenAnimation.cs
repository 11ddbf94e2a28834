// Stand-in for DOTween Pro's DOTweenAnimation: a tween set up on a component, restarted by id; the Scale type tweens the scale.
using DG.Tweening.Core;
using UnityEngine;

namespace DG.Tweening.Core
{
    public enum DOTweenAnimationType
    {
        None,
        Scale
    }
}

namespace DG.Tweening
{
    public class DOTweenAnimation : MonoBehaviour
    {
        public DOTweenAnimationType animationType;
        public string id = "";
        public float duration = 1f;
        public Vector3 endValueV3;
        private Tween m_Tween;

        /// <summary>Restarts every animation in the scene with this id, from the values its target has now.</summary>
        public void DORestartById(string id)
        {
            foreach (DOTweenAnimation animation in FindObjectsOfType<DOTweenAnimation>())
            {
                if (animation.id != id) continue;
                animation.m_Tween?.Kill();
                if (animation.animationType == DOTweenAnimationType.Scale) animation.m_Tween = new ScaleTweener(animation.transform, animation.endValueV3, animation.duration);
            }
        }

        private sealed class ScaleTweener : Tweener
        {
            private readonly Transform m_Target;
            private readonly Vector3 m_From;
            private readonly Vector3 m_To;

            internal ScaleTweener(Transform target, Vector3 to, float duration) : base(duration)
            {
                m_Target = target;
                m_From = target.localScale;
                m_To = to;
            }

            protected override bool TargetGone()
            {
                return !m_Target;
            }

            protected override void Apply(float t)
            {
                m_Target.localScale = m_From + (m_To - m_From) * t;
            }
        }
    }
}
