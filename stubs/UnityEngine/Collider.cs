// Stand-in for UnityEngine.Collider and BoxCollider: at each frame's physics step (before Update) a trigger collider and another collider whose
// world boxes (rotation left out) start or stop overlapping get OnTriggerEnter / OnTriggerExit on both objects' scripts; no other physics.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public abstract class Collider : Component
    {
        private static readonly List<Collider> s_All = new List<Collider>();
        private static readonly HashSet<(Collider, Collider)> s_Touching = new HashSet<(Collider, Collider)>();

        protected Collider()
        {
            s_All.Add(this);
            if (!EngineLoop.beforeFrame.Contains(Step)) EngineLoop.beforeFrame.Add(Step);
        }

        public bool isTrigger { get; set; }

        /// <summary>The box in the object's local space.</summary>
        internal abstract (Vector3 center, Vector3 size) Box();

        private bool Overlaps(Collider other)
        {
            (Vector3 center, Vector3 size) box = Box(), otherBox = other.Box();
            Vector3 a = transform.TransformPoint(box.center), b = other.transform.TransformPoint(otherBox.center);
            Vector3 reach = (Vector3.Scale(box.size, transform.lossyScale) + Vector3.Scale(otherBox.size, other.transform.lossyScale)) / 2f;
            return Mathf.Abs(a.x - b.x) < Mathf.Abs(reach.x) && Mathf.Abs(a.y - b.y) < Mathf.Abs(reach.y) && Mathf.Abs(a.z - b.z) < Mathf.Abs(reach.z);
        }

        private static void Step()
        {
            s_All.RemoveAll(c => c.destroyed);
            if (s_All.Count == 0) return;
            EngineLoop.beforeFrame.Add(Step);
            List<Collider> live = s_All.Where(c => c.gameObject.activeInHierarchy).ToList();
            s_Touching.RemoveWhere(p => !live.Contains(p.Item1) || !live.Contains(p.Item2));
            for (int i = 0; i < live.Count; i++)
            {
                for (int j = i + 1; j < live.Count; j++)
                {
                    Collider a = live[i], b = live[j];
                    bool touching = (a.isTrigger || b.isTrigger) && a.Overlaps(b);
                    if (touching ? !s_Touching.Add((a, b)) : !s_Touching.Remove((a, b))) continue;
                    string message = touching ? "OnTriggerEnter" : "OnTriggerExit";
                    foreach (Component c in a.gameObject.components.ToArray()) Messages.Send(c, message, b);
                    foreach (Component c in b.gameObject.components.ToArray()) Messages.Send(c, message, a);
                }
            }
        }
    }

    public class BoxCollider : Collider
    {
        public Vector3 center { get; set; }
        public Vector3 size { get; set; } = Vector3.one;

        internal override (Vector3 center, Vector3 size) Box()
        {
            return (center, size);
        }
    }
}
