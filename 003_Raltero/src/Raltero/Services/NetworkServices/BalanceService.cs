/*
 * Wraps the Frame balance service for loading and adjusting a typed balance, turning each network
 * failure into a reconnect dialog whose retry re-issues the same call and whose cancel reports -1.
 */
using System;
using Modules.Game.Scripts.App;
using Raltero.Modules.Logic;
using Frame.Balance;
using Frame.ScreenManagement;

namespace Raltero.Services.NetworkServices {
    public class BalanceService : IBalanceService
    {
        private readonly Frame.Balance.IBalanceService _balanceService;
        private IGameReconnectDialogService _gameReconnectDialogService;

        public BalanceService(Frame.Balance.IBalanceService BalanceService, IGameReconnectDialogService gameReconnectDialogService)
        {
            _balanceService = BalanceService;
            _gameReconnectDialogService = gameReconnectDialogService;
        }

        /// <summary>
        /// On success the callback gets the balance and an empty string; a cancelled reconnect
        /// gives (-1, empty), so -1 marks a load that never finished.
        /// </summary>
        public void LoadBalanceAsync(Action<long, string> OnComplete = null, BalanceType balanceType = BalanceType.token)
        {
            _balanceService.LoadBalanceAsync(balanceType.ToString(), (balance) =>
                {
                    OnComplete?.Invoke(balance, string.Empty);
                },
                () => {
                    _gameReconnectDialogService.ShowReconnectDialog(() => {
                            // Retry calls this method again with the same callback and type, so
                            // OnComplete fires when a later attempt succeeds or is cancelled.
                            LoadBalanceAsync(OnComplete, balanceType);
                        },
                        () => {
                            OnComplete?.Invoke(-1, string.Empty);
                        });
                });
        }

        public void UpdateBalanceAsync(long increment, string source, Action<long, BalanceType> OnComplete = null, BalanceType balanceType = BalanceType.token)
        {
            _balanceService.UpdateBalanceAsync(balanceType.ToString(), increment,
                (balance) => {
                    OnComplete?.Invoke(balance, balanceType);
                },
                () => {
                    _gameReconnectDialogService.ShowReconnectDialog(() =>
                        {
                            // The retry resends the same increment and source; a cancel reports -1
                            // with the requested type.
                            UpdateBalanceAsync(increment, source, OnComplete, balanceType);
                        },
                        () => {
                            OnComplete?.Invoke(-1, balanceType);
                        });
                }, true, source, false);
        }
    }
}
