/*
 * Declares a jackpot ticker view for one tier that raises RequestUpdate to ask for fresh data and
 * takes amounts as raw long values. Unlike IJackpotTicker, it takes no message or trigger
 * arguments.
 */
using System;

using UnityEngine;

namespace Raltero.Slots.ProgressiveJackpot
{
    public interface IJackpotTickerView
    {
        event Action RequestUpdate;
        event Action OnWinnerScrollingComplete;

        /// <summary>
        /// Names the jackpot tier this view shows, so one presenter can tell several views apart.
        /// </summary>
        string Tier { get; }

        void SetJackpotIneligibilityMessage(string minimumBet, string baseJackpotValue);
        void SetJackpotIneligibilityPanelVisible(bool show);

        void HideDisplay();
        bool IsDisplayingJackpotValue { get; }
        void SetJackpotText(string text);
        void DisplayOnServiceDownText();
        void PublishWinAmount(long winAmount);

        void ShowConnectionWarning(bool show);

        void StartJackpotCelebration();
        void EndJackpotCelebration();

        void ReturnToIdle();

        void DisplayLocalWinner(string winnerName, long amount);
        void DisplayWinner(string winnerName, long amount);
    }
}
