using Match3Engine;
using UnityEngine;

namespace VD2020
{
    /// <summary>
    /// The Valentine's event tile: a berry of its colour that matches with the others and scores for
    /// the event when collected (VDMatch3TaskLogic). Its points fly from its pendant (KulonTr).
    /// </summary>
    public class VDBerryWS : Berry
    {
        [SerializeField]
        private Transform _kulonTr;

        public Transform KulonTr
        {
            get { return _kulonTr != null ? _kulonTr : transform; }
        }
    }
}
