/*
 * Serializable pairing of a symbol ID with the reel indexes that trigger anticipation for it,
 * edited in the inspector and held in a list by AnticipationModel.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Raltero.Slots.GameFeatures.Anticipation
{
    [System.Serializable]
    public class AnticipationConfiguration
    {
        [SerializeField] private string symbol;
        [SerializeField] private List<int> reelIndexesTriggeringAnticipation;

        public string Symbol => symbol;
        public List<int> ReelIndexesTriggeringAnticipation => reelIndexesTriggeringAnticipation;

        public AnticipationConfiguration(string symbol, List<int> reelIndexesTriggeringAnticipation)
        {
            this.symbol = symbol;
            // The list is stored and later returned as the same reference, so changes made by
            // callers are visible here.
            this.reelIndexesTriggeringAnticipation = reelIndexesTriggeringAnticipation;
        }
    }
}
