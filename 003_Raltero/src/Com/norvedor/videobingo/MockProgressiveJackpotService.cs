/*
 * Supplies the progressive jackpot interface from local state, with no backend. Initialize seeds
 * the payout and starts a coroutine on a named CoroutineManager host, so CoroutineManager.Init
 * must have run first. The coroutine dispatches JackPotConfigReady after one second and then grows
 * the payout. Every claim succeeds with the current payout and resets it to the seed. Dispose
 * removes the host, which stops the growth.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using com.norvedor.videobingo.zenject;
using UnityEngine;
using Zenject;

namespace com.norvedor.videobingo
{
    public class MockProgressiveJackpotService : IVBProgressiveJackpotService
    {
        public event Action<WinnerConfiguration, string> OnJackpotWon = (a, b) => { };

        public Signal JackPotConfigReady { get; private set; }

        private long currentJackpotPayout;

        private const string PJ_COROUTINE_MANAGER_NAME = "com.norvedor.videobingo.MockProgressiveJackpotService";

        private const long QUALIFYING_AMOUNT = 80000;

        private const long SEED_AMOUNT = 1000000;

        /// <summary>
        /// Added every 0.2 s, about 1255 per second. After 50 ticks the payout is 1,000,000 + 50 ×
        /// 251 = 1,012,550.
        /// </summary>
        private const long FEED_AMOUNT = 251;

        public void Initialize()
        {
            JackPotConfigReady = new Signal();
            currentJackpotPayout = SEED_AMOUNT;

            CoroutineManager.StartCoroutine(PJ_COROUTINE_MANAGER_NAME, ProgressiveJackPotRoutine());
        }

        public void Dispose()
        {
            CoroutineManager.RemoveManager(PJ_COROUTINE_MANAGER_NAME);
            // JackPotConfigReady is null after this, so listeners must not be added after Dispose.
            JackPotConfigReady = null;
            VBLog.LeaveBreadcrumb("MockProgressiveJackpotService:Dispose");
        }

        public bool IsJackpotServiceAvailable()
        {
            return true;
        }

        public long GetMinimumQualifyingBet()
        {
            return QUALIFYING_AMOUNT;
        }

        public void ClaimProgressive(int highestBingoOnCard, int gameSessionCount, ClaimResultCallback claimResultCallback)
        {
            // The callback receives the payout before it drops back to SEED_AMOUNT.
            claimResultCallback.Invoke(true, currentJackpotPayout, string.Empty);
            currentJackpotPayout = SEED_AMOUNT;
        }

        public long GetCurrentPayout()
        {
            return currentJackpotPayout;
        }

        public void SetJackPot(long userBetAmount)
        {

        }

        private IEnumerator ProgressiveJackPotRoutine()
        {
            yield return new WaitForSeconds(1.0f);
            JackPotConfigReady.Dispatch();
            while (true)
            {
                currentJackpotPayout += FEED_AMOUNT;
                yield return new WaitForSeconds(0.2f);
            }
        }
    }
}
