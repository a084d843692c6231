/*
 * Serializable settings holding a coin format and two symbol id strings, one for the base game and
 * one for free games, both empty by default.
 */
using Raltero.Slots.Utils;
using UnityEngine;

namespace Raltero.Slots.WinPresentation.Features.ScatterBucks
{
    [global::System.Serializable]
    public class ScatterBucksConfigVO
    {
        [SerializeField]
        public CoinFormat coinFormat;
        [SerializeField]
        public string sbSymbolIdBasegame = "";
        [SerializeField]
        public string sbSymbolIdFreegames = "";
    }
}
