/*
 * Declares the progressive jackpot service: a config-ready signal, availability, the minimum
 * qualifying bet, the current payout, setting the jackpot from the user's bet, and a won event.
 * ClaimProgressive sends back success, tokens won and tier through ClaimResultCallback.
 */
using System;

namespace com.norvedor.videobingo
{
    public delegate void SpinFinished(VBSpinResult result);

    public delegate void ClaimResultCallback(bool success, long tokensWon, string tier);

    public interface IVBProgressiveJackpotService
    {
        com.norvedor.videobingo.zenject.Signal JackPotConfigReady { get; }
        bool IsJackpotServiceAvailable();
        long GetMinimumQualifyingBet();
        void ClaimProgressive(int highestBingoOnCard, int gameSessionCount, ClaimResultCallback claimResultCallback);
        long GetCurrentPayout();
        void SetJackPot(long userBetAmount);

        event Action<WinnerConfiguration, string> OnJackpotWon;
    }
}
