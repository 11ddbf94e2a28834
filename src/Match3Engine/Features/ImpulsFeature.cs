using UnityEngine;

namespace Match3Engine.Features
{
    /// <summary>
    /// Lets the chip take the bounce of chips landing next to it; switched off while it moves.
    /// </summary>
    public class ImpulsFeature : MonoBehaviour
    {
        public bool IsActive = true;

        public void ActivateImpuls(bool status)
        {
            IsActive = status;
        }
    }
}
