using UnityEngine;

namespace Match3Engine
{
    /// <summary>
    /// The mechanic sets of a bundle, by name: the item prefabs under path.
    /// </summary>
    public class MechanicsSettings : ScriptableObject
    {
        public string path;

        public MechanicSet GetMechanicSetByName(string setName)
        {
            return Resources.Load<MechanicSet>(path + setName);
        }
    }
}
