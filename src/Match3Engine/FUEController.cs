using Match3Engine.FUE;
using UnityEngine;

namespace Match3Engine
{
    /// <summary>
    /// Runs the tutorial of a match-3 level; at most one is in progress.
    /// </summary>
    public class FUEController : MonoBehaviour
    {
        public static FUEController fueInProgress;

        public string Key { get; private set; }
        public FUEMechanic Mechanic { get; private set; }

        public void StartTutor(string key, FUEMechanic mechanic)
        {
            Key = key;
            Mechanic = mechanic;
            fueInProgress = this;
        }

        public void StopTutor()
        {
            if (fueInProgress == this)
            {
                fueInProgress = null;
            }
            Destroy(this);
        }
    }
}
