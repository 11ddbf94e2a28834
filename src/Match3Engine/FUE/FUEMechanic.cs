using System;

namespace Match3Engine.FUE
{
    /// <summary>
    /// The tutorial of a match-3 level; an empty key means none is shown.
    /// </summary>
    [Serializable]
    public class FUEMechanic
    {
        public string key;
    }
}
