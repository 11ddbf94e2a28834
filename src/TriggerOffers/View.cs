using UnityEngine;

namespace TriggerOffers
{
    /// <summary>
    /// The base of the offer and ad views: a part of a window that shows one thing.
    /// </summary>
    public abstract class View : MonoBehaviour
    {
    }
}
