// Stand-in for UnityEngine.AnimationCurve and Keyframe: keys joined by Hermite segments from their tangents, clamped outside the keys.
using System;

namespace UnityEngine
{
    [Serializable]
    public struct Keyframe
    {
        public float time;
        public float value;
        public float inTangent;
        public float outTangent;
    }

    [Serializable]
    public class AnimationCurve
    {
        private Keyframe[] m_Curve;

        public int length
        {
            get { return m_Curve.Length; }
        }

        public Keyframe this[int index]
        {
            get { return m_Curve[index]; }
        }

        public float Evaluate(float time)
        {
            if (m_Curve.Length == 0) return 0f;
            // Outside the keys, the end key's value always holds here, while Unity's curve follows
            // preWrapMode and postWrapMode, which may loop.
            if (time <= m_Curve[0].time) return m_Curve[0].value;
            for (int i = 1; i < m_Curve.Length; i++)
            {
                Keyframe a = m_Curve[i - 1], b = m_Curve[i];
                if (time > b.time) continue;
                float dt = b.time - a.time, s = (time - a.time) / dt, s2 = s * s, s3 = s2 * s;
                return (2f * s3 - 3f * s2 + 1f) * a.value + (s3 - 2f * s2 + s) * dt * a.outTangent
                    + (-2f * s3 + 3f * s2) * b.value + (s3 - s2) * dt * b.inTangent;
            }
            return m_Curve[m_Curve.Length - 1].value;
        }
    }
}
