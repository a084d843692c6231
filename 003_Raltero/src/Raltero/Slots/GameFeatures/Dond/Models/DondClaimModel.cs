/*
 * Turns claim responses into a queue of prize amounts that are handed out first in, first out.
 */
using System.Collections.Generic;
using Raltero.Services.NetworkServices;
using UnityEngine;
using Zenject;

namespace Raltero.Slots.GameFeatures.Dond.Models
{
    public class DondClaimModel
    {
        private readonly Queue<long> _prizes = new Queue<long>();

        [Inject] private IBalanceModel _balanceModel;

        [System.Serializable]
        private class ClaimResponse
        {
            public long tokenBalance;
        }

        /// <summary>
        /// A response that fails to parse or has a token balance of zero or less is rejected, and
        /// nothing is queued.
        /// </summary>
        public bool Claim(string claim, long amount)
        {
            var response = JsonUtility.FromJson<ClaimResponse>(claim);
            if (response != null && response.tokenBalance > 0)
            {
                // The prize is the gain over the current balance. For example, a token balance of
                // 1500 against a balance of 1000 queues 500.
                _prizes.Enqueue(response.tokenBalance - _balanceModel.Balance);
                return true;
            }

            return false;
        }

        public long Collect()
        {
            // An empty queue yields 0 instead of throwing.
            return _prizes.Count > 0 ? _prizes.Dequeue() : 0;
        }

        public long Peek()
        {
            return _prizes.Count > 0 ? _prizes.Peek() : 0;
        }
    }
}
