/*
 * Declares the display side of a progressive jackpot ticker. It covers the jackpot value or a
 * service-down message, an ineligibility panel, a connection warning, and the celebration and
 * winner steps. Every value arrives as a preformatted string, animator trigger names included, so
 * callers own the formatting and the trigger names.
 */
using System;

namespace Raltero.Slots.ProgressiveJackpot
{
    public interface IJackpotTicker
    {
        event Action OnWinnerScrollingComplete;

        /// <summary>
        /// Takes the minimum bet and base value as strings plus the message text, where the view
        /// form takes only the first two.
        /// </summary>
        void SetJackpotIneligibilityMessage(string minimumBet, string baseJackpotValue, string message);
        void SetJackpotIneligibilityPanelVisible(bool show);

        void HideDisplay();
        bool IsDisplayingJackpotValue { get; }
        void SetJackpotText(string text);
        void DisplayOnServiceDownText(string message);

        void ShowConnectionWarning(bool show);

        void StartJackpotCelebration(string message, string animatorTrigger);
        void EndJackpotCelebration(string animatorTrigger);

        void ReturnToIdle(
            string jackpotWonTrigger,
            string jackpotStartCelebrationTrigger,
            string jackpotEndCelebrationTrigger,
            string initialAnimatorState
        );

        void DisplayLocalWinner(string winnerName, string amount);
        void DisplayWinner(string winnerName, string amount, string winnerAlertMessage, string jackpotWonTrigger);
    }
}
