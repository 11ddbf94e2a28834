using UnityEngine;

namespace Match3Engine.Features
{
    /// <summary>
    /// Lets gravity move the chip; switched off, the chip stays where it is.
    /// </summary>
    public class GravityFeature : MonoBehaviour
    {
        public bool IsActive = true;

        public void ActivateGravity(bool status)
        {
            IsActive = status;
        }
    }
}
