using UnityEngine;

namespace Assets.Scripts.Cutscene
{
    /// <summary>
    /// A step of a cutscene (an action or a condition), a component of the cutscene's prefab.
    /// ActionManager begins it once, then ticks it each frame until it is done; ForceFinish ends it
    /// at once when the cutscene is skipped.
    /// </summary>
    public abstract class CutsceneStep : MonoBehaviour
    {
        public bool IsDone { get; protected internal set; }

        public virtual void Begin()
        {
        }

        public virtual void Tick()
        {
        }

        public virtual void ForceFinish()
        {
            IsDone = true;
        }
    }
}
