/*
 * Acts as the presentation model for the ways toaster: game-flow code calls its public methods,
 * directly or through injected delegates, and each raises one event carrying the values a view
 * needs, read at call time from the remote config, bet model and win and spin data providers. Two
 * events are also driven from outside: each start of the win-lines loop triggers ShowWinline, and
 * highlighted paylines, when a notifier is bound, trigger ShowPayLine. Dispose detaches from the
 * loop and clears most event subscriber lists.
 */
using Raltero.Slots.Bets;
using Raltero.Slots.GameFeatures.Freespins;
using Raltero.Slots.Services.Providers;
using Raltero.Slots.Services.SpinService;
using Raltero.Slots.WinPresentation.Features.WinLines;
using System;
using Zenject;

namespace Raltero.Slots.Keypad.Toasters
{
    public class WaysToasterPM : IWaysToasterPM, IDisposable, IWaysToasterExecutor
    {
        public event Action<int, int> OnDisplayGameWays;
        public event Action<int> OnDisplayWinWays;
        public event Action<long, int> OnDisplayWinline;
        public event Action OnDisplayBonusSelect;
        public event Action OnDisplayBonusRoundEnded;
        public event Action<int> OnDisplayWinLineCount;
        public event Action ShowToasterRequested;
        public event Action HideToasterRequested;
        public event Action OnClear;
        public event Action OnDisplayBonusRound;
        public event Action<long> OnDisplayFreeGamesWin;
        public event Action OnDisplayBonusRetrigger;
        public event Action<long, float> OnShowScatterBucks;
        public event Action<int, float, long> OnShowPayline;
        public event Action<long, int> OnShowWayWinPays;

        private RemoteConfigVO remoteConfigVO;
        private IWinDataProvider winDataProvider;
        private ISpinDataProvider spinDataProvider;
        private IBetModel betModel;
        private IWinLinesLoopPM loopPresenter;

        /// <summary>
        /// The notifier is optional, so Zenject passes null when none is bound and the subscription
        /// is skipped; the loop presenter is kept so Dispose can unsubscribe from it.
        /// </summary>
        [Inject]
        public void Init(RemoteConfigVO remoteConfigVO, IWinDataProvider winDataProvider, ISpinDataProvider spinDataProvider, IBetModel betModel, IWinLinesLoopPM loopPresenter, [InjectOptional] IPaylinesHighlightNotifier paylinesHighlightNotifier)
        {
            this.winDataProvider = winDataProvider;
            this.remoteConfigVO = remoteConfigVO;
            this.spinDataProvider = spinDataProvider;
            this.betModel = betModel;
            this.loopPresenter = loopPresenter;
            
            // Forwards each start of the win-lines loop as OnDisplayWinline with the win and ways
            // count the loop supplies.
            loopPresenter.WinLinesStarted += ShowWinline;

            if (paylinesHighlightNotifier != null)
            {
                paylinesHighlightNotifier.PaylineHighlighted += ShowPayLine;
            }
        }

        private void ShowPayLine(int id, float colorOffset, long win)
        {
            OnShowPayline?.Invoke(id, colorOffset, win);
        }

        public void ShowWayWinPays(long value, int multiplier)
        {
            OnShowWayWinPays?.Invoke(value, multiplier);
        }

        public void ClearWaysToaster()
        {
            OnClear?.Invoke();
        }

        public void ShowGameWays()
        {
            // Arguments follow the game ways template's order: ways count first, then total bet.
            OnDisplayGameWays?.Invoke(remoteConfigVO.NumberOfWays, betModel.CurrentTotalBet);
        }

        public void ShowWinWays()
        {
            OnDisplayWinWays?.Invoke(winDataProvider.GetWinWaysTotal());
        }

        public void ShowWinLineCount()
        {
            OnDisplayWinLineCount?.Invoke(winDataProvider.GetWinLineCount());
        }
        public void ShowWinline(long win, int ways)
        {
            OnDisplayWinline?.Invoke(win, ways);
        }

        public void ShowBonusSelect()
        {
            OnDisplayBonusSelect?.Invoke();
        }

        public void ShowBonusRetrigger()
        {
            OnDisplayBonusRetrigger?.Invoke();
        }

        public void Show()
        {
            ShowToasterRequested?.Invoke();
        }

        public void Hide()
        {
            HideToasterRequested?.Invoke();
        }

        public void ShowBonusRoundEnded()
        {
            OnDisplayBonusRoundEnded?.Invoke();
        }

        public void Dispose()
        {
            // Unsubscribing drops the loop presenter's reference to this PM, so a disposed PM no
            // longer receives win-line starts.
            loopPresenter.WinLinesStarted -= ShowWinline;

            OnDisplayGameWays = null;
            OnDisplayWinWays = null;
            OnDisplayWinline = null;
            OnDisplayBonusSelect = null;
            OnDisplayBonusRoundEnded = null;
            OnDisplayWinLineCount = null;
            ShowToasterRequested = null;
            HideToasterRequested = null;
            OnClear = null;
            OnDisplayBonusRound = null;
            OnDisplayBonusRetrigger = null;
        }

        public void ShowBonusRound()
        {
            OnDisplayBonusRound?.Invoke();
        }

        /// <summary>
        /// Passes the win and a colour offset straight through; the same kind of offset is part of
        /// the payline event.
        /// </summary>
        public void ShowScatterBucksPay(long win, float colorOffset)
        {
            OnShowScatterBucks?.Invoke(win, colorOffset);
        }

        public void ShowFreeGamesWin()
        {
            // Same sum as the game toaster: the running free-games value from the spin result plus
            // the saved total win, e.g. 300 running and 500 saved gives 800.
            var winValues = (long)spinDataProvider.CurrentSpinResult.GameSpecificValues[FreespinsValues.runningTotalWin.ToString()];
            var fullWin = winValues + winDataProvider.SavedTotalWin;
            OnDisplayFreeGamesWin?.Invoke(fullWin);
        }
    }
}
