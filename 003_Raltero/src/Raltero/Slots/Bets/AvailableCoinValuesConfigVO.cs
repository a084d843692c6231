/*
 * Serializable Unity settings object that holds the coin values a player may pick, a configured
 * base bet that starts at 50, and two flags: one says whether that base bet is used, the other
 * whether bet data comes from the server. Each getter returns its stored field and each setter
 * overwrites it; nothing here acts on the flags.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Raltero.Slots.Bets
{
    [System.Serializable]
    public class AvailableCoinValuesConfigVO : IAvailableCoinValuesConfigVO
    {
        /// <summary>
        /// GetCoinValues returns this list itself, and SetCoinValues stores the caller's list, so
        /// later edits through either reference change the configuration.
        /// </summary>
        [SerializeField] private List<int> availableCoinValues = new List<int>();

        [SerializeField] private int ConfiguredBaseBet = 50;

        [SerializeField] private bool RetrieveBetDataFromServer;

        [SerializeField] private bool useConfiguredBaseBet;

        public List<int> GetCoinValues()
        {
            return availableCoinValues;
        }

        public bool ShouldUseConfiguredBaseBet()
        {
            return useConfiguredBaseBet;
        }

        public void SetShouldUseConfiguredBaseBet(bool value)
        {
            useConfiguredBaseBet = value;
        }

        public void SetConfiguredBaseBet(int value)
        {
            this.ConfiguredBaseBet = value;
        }

        public int GetConfiguredBaseBet()
        {
            return ConfiguredBaseBet;
        }

        public bool GetBetDataFromServer()
        {
            return RetrieveBetDataFromServer;
        }

        public void SetBetDataFromServer(bool value)
        {
            RetrieveBetDataFromServer = value;
        }

        public void SetCoinValues(List<int> allowedMultipliers)
        {
            availableCoinValues = allowedMultipliers;
        }
    }
}
