/*
 * Turns game-flow calls into events for the game toaster: other code calls Show, Hide,
 * ShowGameTotalWin and the other methods, and each raises one event that a subscribed view turns
 * into text or visibility. Win amounts are read at call time from the injected win and spin data
 * providers, so callers pass no values. A bet model update raises the clear event through Clear,
 * and Dispose drops every event's subscriber list.
 */
using System;
using Raltero.Slots.Bets;
using Raltero.Slots.GameFeatures.Freespins;
using Raltero.Slots.Services.Providers;
using Zenject;

namespace Raltero.Slots.Keypad.Toasters
{
    public class GameToasterPM : IGameToasterPM, IGameToasterExecutor, IDisposable
    {
        public event Action<long> OnDisplayGameTotalWin;
        public event Action OnDisplayBonusRound;
        public event Action OnDisplayGameOver;
        public event Action OnClear;
        public event Action<long> OnDisplayFreeGamesWin;
        public event Action<long> OnDisplayFreeGamesWinWithoutAccumulation;
        public event Action ShowRequested;
        public event Action HideRequested;
        public event Action OnDisplayBonusRoundEnded;


        private IWinDataProvider winDataProvider;
        private ISpinDataProvider spinDataProvider;

        /// <summary>
        /// Zenject calls this after construction; the providers must be stored here before any Show
        /// method runs, since those methods read them.
        /// </summary>
        [Inject]
        public void Init(IWinDataProvider winDataProvider, ISpinDataProvider spinDataProvider, IBetModel betModel)
        {
            this.winDataProvider = winDataProvider;
            this.spinDataProvider = spinDataProvider;
            
            betModel.Updated += Clear;
        }

        public void Show()
        {
            ShowRequested?.Invoke();
        }

        public void Hide()
        {
            HideRequested?.Invoke();
        }

        public void ShowGameTotalWin()
        {
            OnDisplayGameTotalWin?.Invoke(winDataProvider.TotalWin);
        }

        public void ShowFreeGamesWin()
        {
            // The value stored under FreespinsValues.runningTotalWin in the current spin result is
            // added to the saved total win, e.g. 150 there with 1000 saved gives 1150.
            var winValues = (long)spinDataProvider.CurrentSpinResult.GameSpecificValues[FreespinsValues.runningTotalWin.ToString()];
            var fullWin = winValues + winDataProvider.SavedTotalWin;
            OnDisplayFreeGamesWin?.Invoke(fullWin);
        }

        /// <summary>
        /// Raises the same free-games-win event as ShowFreeGamesWin, but with TotalWin alone and no
        /// saved total added.
        /// </summary>
        public void ShowFreeGamesWinWithoutAccumulation()
        {
            OnDisplayFreeGamesWin?.Invoke(winDataProvider.TotalWin);
        }

        public void ShowBonusRoundEnded()
        {
            OnDisplayBonusRoundEnded?.Invoke();
        }

        public void ShowBonusRound()
        {
            OnDisplayBonusRound?.Invoke();
        }

        public void ShowGameOver()
        {
            OnDisplayGameOver?.Invoke();
        }

        public void Clear()
        {
            OnClear?.Invoke();
        }

        public void Dispose()
        {
            OnDisplayGameTotalWin = null;
            OnDisplayBonusRound = null;
            OnDisplayGameOver = null;
            OnClear = null;
            OnDisplayFreeGamesWin = null;
            ShowRequested = null;
            HideRequested = null;
            OnDisplayBonusRoundEnded = null;
            OnDisplayFreeGamesWinWithoutAccumulation = null;
        }
    }
}
