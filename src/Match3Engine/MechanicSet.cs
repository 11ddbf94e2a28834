using UnityEngine;

namespace Match3Engine
{
    /// <summary>
    /// The assets of one match-3 mechanic, kept on the prefab of its item: the item and what flies off
    /// when it is collected.
    /// </summary>
    public class MechanicSet : MonoBehaviour
    {
        public GameObject collectPrefab;

        public GameObject itemPrefab
        {
            get { return gameObject; }
        }
    }
}
