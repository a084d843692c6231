/*
 * Presentation model for the win panel. Its executor methods raise show and hide events for the
 * panel, the good-luck message and the win label. Each WinDataUpdated from the win data provider
 * is raised again as ShowTotalWinRequested, carrying the provider's total win read at that moment.
 * Show gives views a free spins flag so each view can decide whether to appear. Init must run
 * before Show, because Show reads the free spins model.
 */
using System;
using Raltero.Slots.Services.Providers;
using Zenject;

namespace Raltero.Slots.Keypad.BaseGame.WinPanel
{
    public class WinPanelPM : IWinPanelPM, IWinPanelExecutor, IDisposable
    {
        public event Action HideRequested;
        public event Action<bool> ShowRequested;
        public event Action<float> ShowTotalWinRequested;
        public event Action ShowGoodLuckMessageRequested;
        public event Action HideGoodLuckMessageRequested;
        public event Action ShowWinLabelMessageRequested;
        public event Action HideWinLabelMessageRequested;

        private IWinDataProvider winDataProvider;
        private IFreeSpinsModel freeSpinsModel;

        [Inject]
        public void Init(IWinDataProvider winDataProvider, IFreeSpinsModel freeSpinsModel)
        {
            this.winDataProvider = winDataProvider;
            this.winDataProvider.WinDataUpdated += OnWinDataUpdated;
            this.freeSpinsModel = freeSpinsModel;
        }

        public void Hide()
        {
            HideRequested?.Invoke();
        }

        public void Show()
        {
            // The flag is true both while in free spins and while leaving them. So a view that is
            // not in free spins mode also ignores Show during the exit.
            ShowRequested?.Invoke(freeSpinsModel.IsExitingFreeSpins || freeSpinsModel.IsInFreespins);
        }

        public void ShowGoodLuckMessage()
        {
            ShowGoodLuckMessageRequested?.Invoke();
        }

        public void HideGoodLuckMessage()
        {
            HideGoodLuckMessageRequested?.Invoke();
        }

        public void ShowWinLabelMessage()
        {
            ShowWinLabelMessageRequested?.Invoke();
        }

        public void HideWinLabelMessage()
        {
            HideWinLabelMessageRequested?.Invoke();
        }

        private void OnWinDataUpdated()
        {
            ShowTotalWinRequested?.Invoke(winDataProvider.TotalWin);
        }

        public void Dispose()
        {
            // Detaches from the provider before clearing listeners, so no total-win event can be
            // raised after disposal.
            winDataProvider.WinDataUpdated -= OnWinDataUpdated;

            HideRequested = null;
            ShowRequested = null;
            ShowTotalWinRequested = null;
            ShowGoodLuckMessageRequested = null;
            HideGoodLuckMessageRequested = null;
            ShowWinLabelMessageRequested = null;
            HideWinLabelMessageRequested = null;
        }
    }
}
