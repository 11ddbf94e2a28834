// Stand-in for UnityEngine.Transform's rotation helpers: euler angles (Unity's order: z, then x, then y), Rotate and LookAt.
using System;

namespace UnityEngine
{
    public partial class Transform
    {
        /// <summary>The world rotation as euler angles in degrees, each in 0..360.</summary>
        public Vector3 eulerAngles
        {
            get
            {
                Quaternion q = rotation;
                float sinX = Mathf.Clamp(2f * (q.w * q.x - q.y * q.z), -1f, 1f);
                float x = (float)Math.Asin(sinX), y, z = 0f;
                if (Math.Abs(sinX) < 0.9999f)
                {
                    y = (float)Math.Atan2(2f * (q.x * q.z + q.w * q.y), 1f - 2f * (q.x * q.x + q.y * q.y));
                    z = (float)Math.Atan2(2f * (q.x * q.y + q.w * q.z), 1f - 2f * (q.x * q.x + q.z * q.z));
                }
                else
                {
                    y = (float)Math.Atan2(2f * (q.w * q.y - q.x * q.z), 1f - 2f * (q.y * q.y + q.z * q.z));
                }
                return new Vector3(Degrees(x), Degrees(y), Degrees(z));
            }
        }

        private static float Degrees(float radians)
        {
            return (radians * Mathf.Rad2Deg % 360f + 360f) % 360f;
        }

        /// <summary>Turns by the euler angles about the object's own axes.</summary>
        public void Rotate(Vector3 eulers)
        {
            localRotation = localRotation * Quaternion.Euler(eulers.x, eulers.y, eulers.z);
        }

        /// <summary>Points the forward axis (z) at the target with no roll (the up is taken as the world's y).</summary>
        public void LookAt(Transform target, Vector3 worldUp)
        {
            Vector3 d = target.position - position;
            if (d == Vector3.zero) return;
            float pitch = -(float)Math.Atan2(d.y, Math.Sqrt(d.x * d.x + d.z * d.z)), yaw = (float)Math.Atan2(d.x, d.z);
            rotation = Quaternion.Euler(pitch * Mathf.Rad2Deg, yaw * Mathf.Rad2Deg, 0f);
        }
    }
}
