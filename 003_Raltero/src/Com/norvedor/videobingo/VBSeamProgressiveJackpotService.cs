/*
 * Connects video bingo to IProgressiveJackpotService under the game key "video_bingo". Initialize
 * requests the configuration and subscribes to status signals. On success the tier list is read,
 * its first tier becomes current, and a coroutine estimates the jackpot each second from the
 * service value plus its increment times the seconds since the last status. Status updates reset
 * that counter and raise OnJackpotWon when the current tier's last winner changes. SetJackPot
 * picks the tier for a bet, and claims and payout reads use that tier. Dispose releases the data,
 * unsubscribes and removes the coroutine host.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Raltero.Services.ProgressiveJackpot;
using com.norvedor.videobingo.zenject;
using UnityEngine;
using Zenject;

namespace com.norvedor.videobingo
{
    public class VBSeamProgressiveJackpotService : IVBProgressiveJackpotService
    {
		private const string PJ_COROUTINE_MANAGER_NAME = "VBSeamProgressiveJackpotService";

        public event Action<WinnerConfiguration, string> OnJackpotWon = (a, b) => { };

        public Signal JackPotConfigReady { get; private set; }

        [Inject]
        private IProgressiveJackpotService progressiveJackpotService;
        [Inject]
        private SignalBus signalBus;

        /// <summary>
        /// Set only once a non-empty tier list arrives; IsJackpotServiceAvailable reads it.
        /// </summary>
        private bool configReceived;
        private string currentJackpotTier;
        private string minJackpotTier;
        private IList<string> jackpotTiers;   
        private Coroutine jackpotCoroutine;
        private long currentBetAmount;
        private long currentJackpotAmount;
        private ProgressiveJackpotStatusSignal jackpotStatus;
        private long totalSecondsFromLastSync;
        private Dictionary<string, WinnerConfiguration> previousWinnerConfigMap;

        public void Initialize()
        {
            JackPotConfigReady = new Signal();
            progressiveJackpotService.GetJackpotConfiguration("video_bingo", OnConfigurationSuccess, OnConfigurationFailed);
            signalBus.Subscribe<ProgressiveJackpotStatusSignal>(OnProgressiveJackpotStatusUpdate);
        }

        public void Dispose()
        {
            VBLog.LeaveBreadcrumb("GartaniaProgressiveJackpotService:Dispose");

		    progressiveJackpotService.ReleaseJackpotData("video_bingo");
		    signalBus.Unsubscribe<ProgressiveJackpotStatusSignal>(OnProgressiveJackpotStatusUpdate);
            CoroutineManager.RemoveManager(PJ_COROUTINE_MANAGER_NAME);
        }

        private void OnConfigurationSuccess()
        {
			// Dispatched before the tier list is checked, so listeners are notified even when the
			// empty-list path then marks the service unavailable.
			JackPotConfigReady.Dispatch();

		    jackpotTiers = progressiveJackpotService.GetJackpotTiers("video_bingo");

            // Logs the tiers before the null check below. A null list is logged as empty
            // here.
            VBLog.LeaveBreadcrumb("Received vb jackpot tiers: [ " + (jackpotTiers != null ? string.Join(", ", jackpotTiers) : "") + " ]");


            if (jackpotTiers != null && jackpotTiers.Count > 0)
            {
                // The first tier stays current until SetJackPot picks another.
                currentJackpotTier = jackpotTiers[0];
                configReceived = true;
                jackpotCoroutine = CoroutineManager.StartCoroutine(PJ_COROUTINE_MANAGER_NAME, ProgressiveJackPotRoutine());
            }
            else
            {
                OnConfigurationFailed();
            }         
        }

        private void OnConfigurationFailed()
        {
            // Clearing the flag makes IsJackpotServiceAvailable return false.
            configReceived = false;
            CoroutineManager.StopCoroutine(PJ_COROUTINE_MANAGER_NAME, jackpotCoroutine);
            VBLog.LeaveBreadcrumb("Error occured while initialising progressive jackpot service.");
        }

        /// <summary>
        /// The very first status only creates the map and records nothing. The next status for a
        /// tier stores its winner as the baseline, and only later ones can raise OnJackpotWon. For
        /// example, statuses for tier A naming winners X, X and Y record nothing, then store X,
        /// then raise the event for Y and store Y.
        /// </summary>
        private void OnProgressiveJackpotStatusUpdate(ProgressiveJackpotStatusSignal progressiveJackpotStatus)
        {
            jackpotStatus = progressiveJackpotStatus;
		    // Restarts the seconds count that the coroutine multiplies by the increment.
		    totalSecondsFromLastSync = 0;

		    WinnerConfiguration currentWinnerConfig = new WinnerConfiguration
		    {
		        FirstName = jackpotStatus.LastWinnerName,
		        Id = "",
		        LastInitial = "",
		        Value = jackpotStatus.LastFeed,
		        WinTime = jackpotStatus.LastWinnerDate
		    };

		    WinnerConfiguration previousWinnerConfig = null;

		    if (previousWinnerConfigMap == null)
		    {
		        previousWinnerConfigMap = new Dictionary<string, WinnerConfiguration>();
		    }
		    else
		    {
		        if (previousWinnerConfigMap.TryGetValue(jackpotStatus.Tier, out previousWinnerConfig))
		        {
		            // Once a tier has a baseline, updates for any tier other than the current one
		            // return early and leave that baseline unchanged.
		            if (string.IsNullOrEmpty(jackpotStatus.Tier) || !string.Equals(currentJackpotTier, jackpotStatus.Tier))
		            {
		                return;
		            }

		            // A status without a winner name never replaces the baseline.
		            if (string.IsNullOrEmpty(currentWinnerConfig.FirstName))
		            {
		                return;
		            }
            
		            // A change in either the winner name or the win time counts as a new win, so
		            // the same winner at a new time still raises the event.
		            if (!string.Equals(previousWinnerConfig.FirstName, currentWinnerConfig.FirstName) ||
		                !DateTime.Equals(previousWinnerConfig.WinTime, currentWinnerConfig.WinTime))
		            {
		                OnJackpotWon?.Invoke(currentWinnerConfig, jackpotStatus.Tier);
		                previousWinnerConfigMap[jackpotStatus.Tier] = currentWinnerConfig;
		            }
		        }
		        else
		        {
		            previousWinnerConfigMap.Add(jackpotStatus.Tier, currentWinnerConfig);
		        }
            }
		}

        public bool IsJackpotServiceAvailable()
        {
            return configReceived && !progressiveJackpotService.IsServiceDown;
        }

        public long GetMinimumQualifyingBet()
        {
            // Stays Int64.MaxValue when the list is null or empty, so no bet qualifies. Tiers with
            // minimums 100 and 500 give 100.
            long minimumQualifyingBet = Int64.MaxValue;
            if (jackpotTiers != null)
            {
                foreach (var tier in jackpotTiers)
                {
                    long tierMinBet = progressiveJackpotService.GetMinimumBet("video_bingo", tier);
                    if (tierMinBet < minimumQualifyingBet)
                    {
                        minimumQualifyingBet = tierMinBet;
                    }
                }
            }
            else
            {
                VBLog.LogHandledException("Unable to get minimum Qualifying bet for Video Bingo Jackpot. No available tiers found");
            }
            return minimumQualifyingBet;
        }

        public void ClaimProgressive(int highestBingoOnCard, int gameSessionCount, ClaimResultCallback claimResultCallback)
        {
            // Both a null award model and the failure path report false, 0 and a null tier, so
            // callers see a lost claim either way.
            progressiveJackpotService.ClaimBingoJackpot("video_bingo", highestBingoOnCard, gameSessionCount, currentJackpotTier, 
                progressiveJackpotBingoAwardModel =>
                {
                    if (progressiveJackpotBingoAwardModel != null)
                    {
                        VBLog.LeaveBreadcrumb("Claim jackpot success: Winner award model: " + Newtonsoft.Json.JsonConvert.SerializeObject(progressiveJackpotBingoAwardModel));
                        claimResultCallback?.Invoke(progressiveJackpotBingoAwardModel.Won, progressiveJackpotBingoAwardModel.Award, currentJackpotTier);
                    }
                    else
                    {
                        VBLog.LeaveBreadcrumb("Claim jackpot winner award model is empty.");
                        claimResultCallback?.Invoke(false, 0, null);
                    }
                }, 
                () =>
                {
                    VBLog.LeaveBreadcrumb("Claim jackpot failed (Mostly someone else won it recently.)");
                    claimResultCallback?.Invoke(false, 0, null);
                });
        }

        public long GetCurrentPayout()
        {
            // Reads the service's value directly, not the estimated currentJackpotAmount.
            return progressiveJackpotService.GetJackpotValue("video_bingo", currentJackpotTier);
        }

        public void SetJackPot(long userBetAmount)
        {
            progressiveJackpotService.SetBet("video_bingo", userBetAmount);

		    // Keeps the tier with the highest minimum the bet reaches. With minimums A 100, B 500
		    // and C 1000, a bet of 600 picks B. If the bet reaches none, the current tier is kept.
		    // Since a minimum must exceed 0, a tier with a zero minimum is never picked here.
		    long minBetAmount = 0;

            if (jackpotTiers != null)
            {
                foreach (var tier in jackpotTiers)
                {
                    long tierMinBet = progressiveJackpotService.GetMinimumBet("video_bingo", tier);
                    if (userBetAmount >= tierMinBet && tierMinBet > minBetAmount)
                    {
                        currentJackpotTier = tier;
                        minBetAmount = tierMinBet;
                    }
                }
            }
            else
            {
                VBLog.LogHandledException("Unable to get eligible tier for Video Bingo Jackpot. No available tiers found");
            }
        }

        private IEnumerator ProgressiveJackPotRoutine()
        {
            yield return new WaitForSeconds(0.2f);
            while (true)
            {                              
                long jackpotValue = progressiveJackpotService.GetJackpotValue("video_bingo", currentJackpotTier);
                double incrementValue = progressiveJackpotService.GetIncrement("video_bingo", currentJackpotTier);
                // For example, a service value of 1,000,000, an increment of 0.5 and 4 seconds
                // since the last sync give 1,000,000 + 0.5 × 1000 × 4 = 1,002,000. The cast
                // truncates any fraction.
                currentJackpotAmount = jackpotValue + (long)(incrementValue * 1000.0d * totalSecondsFromLastSync);
                yield return new WaitForSeconds(1.0f);
                // Counted after each wait, so a status update between waits restarts the estimate
                // from 0 seconds.
                totalSecondsFromLastSync++;
            }
        }
    }
}
