/*
 * Starts one asynchronous load per supported balance and counts the loads still outstanding in
 * _pending. The _failed flag stops a failure from being followed by Complete and stops further
 * failures from being reported.
 */
using System;
using Frame.Balance;
using Frame.Orchestration;

namespace Raltero.WelveTro
{
    /// <summary>
    /// Loads every balance the app shows (tokens, medallions and credits) from the backend. It
    /// completes once all have loaded; the first failure goes to OnTaskFail instead.
    /// </summary>
    public class FetchAllSupportedBalancesTask : TimedAbstractTask, IAbortable
    {
        private static readonly string[] SupportedBalances =
        {
            GrandBalanceType.TOKEN,
            GrandBalanceType.MEDALLION,
            GrandBalanceType.CREDIT
        };

        public Action<ITask> OnTaskFail;

        private readonly IBalanceService _balanceService;
        private int _pending;
        private bool _failed;

        public FetchAllSupportedBalancesTask(IBalanceService balanceService)
        {
            _balanceService = balanceService;
        }

        public override void Execute()
        {
            base.Execute();
            // The counter is set before any request is made, so a callback arriving during the
            // loop still counts down correctly. With three types it goes 3, 2, 1, 0 and completes
            // on the third success.
            _pending = SupportedBalances.Length;
            _failed = false;
            foreach (var balanceId in SupportedBalances)
            {
                _balanceService.LoadBalanceAsync(balanceId, _ => OnBalanceLoaded(), OnBalanceFailed);
            }
        }

        public void Abort()
        {
            // Abort completes the task without touching the loads still pending.
            Complete();
        }

        private void OnBalanceLoaded()
        {
            _pending--;
            // After a failure, reaching zero does not complete the task, and the OnTaskFail
            // handler decides what happens next.
            if (_pending == 0 && !_failed)
            {
                Complete();
            }
        }

        private void OnBalanceFailed()
        {
            // Only the first failure is reported, even when several loads fail.
            if (_failed)
            {
                return;
            }

            _failed = true;
            OnTaskFail?.Invoke(this);
        }
    }
}
