using UnityEngine;

namespace Products
{
    /// <summary>
    /// The view of a reward on a source's prefab.
    /// </summary>
    public class UIRewardItem : MonoBehaviour
    {
    }
}
