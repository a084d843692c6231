/*
 * Presents the balance shown in a balance box. It republishes every model balance change through
 * ShowBalance and, on request, animates a rollup from balance plus running win up to balance plus
 * running win plus total win. The animation is a LongTween advanced by the ticker's seconds. It
 * ends either on tween completion or on the win sequence's skip event, and both go through
 * Complete, which snaps to the final total, unhooks the tween and fires the caller's callback once
 * before raising OnComplete.
 */
using System;
using Raltero.Common.RX;
using Raltero.Modules.Games.MidGameUI;
using Raltero.Services.NetworkServices;
using Raltero.Slots.Animation;
using Raltero.Slots.RxAddOns;
using Raltero.Slots.Utils.BetweenExtensions;
using Raltero.Slots.WinSequence;
using Raltero.Slots.WinSequence.Skip;

namespace Raltero.Slots.Balance
{
    public class BalanceBoxPM: IBalanceBoxPM, IBalanceBoxExecutor, IDisposable
    {
        public event Action<long> ShowBalance;
        public event Action OnComplete;

        public long CurrentBalance => _balanceModel.Balance;

        private IBalanceModel _balanceModel;
        private IWinSequenceModel _winSequenceModel;
        private ITicker _ticker;
        
        private Action _completeCallback;
        
        private long _rollupTotal;
        private LongTween _rollupTween;

        public BalanceBoxPM(IBalanceModel balanceModel, IWinSequenceModel winSequenceModel, ITicker ticker)
        {
            _balanceModel = balanceModel;
            _winSequenceModel = winSequenceModel;
            _ticker = ticker;

            _balanceModel.BalanceUpdated += OnUpdated;
            _winSequenceModel.SkipEvent += OnSkip;
        }

        private void OnUpdated(long oldBalance, long newBalance, BalanceType balanceType = BalanceType.token)
        {
            ShowBalance?.Invoke(newBalance);
        }

        public void ShowBalanceRollup(long totalWin, long runningWin, float duration, Action onCompleteCallback)
        {
            if (_balanceModel == null)
            {
                onCompleteCallback?.Invoke();
                return;
            }
       
            // Example: balance 1,000, runningWin 200 and totalWin 300 give a target of 1,500, and
            // the tween starts at 1,200.
            _rollupTotal = _balanceModel.Balance + runningWin + totalWin;

            // A zero or negative duration skips the tween: the final total is shown at once and
            // the callback runs synchronously.
            if (duration <= 0)
            {
                ShowBalance(_rollupTotal);
                onCompleteCallback?.Invoke();
                return;
            }

            _completeCallback = onCompleteCallback;
            _rollupTween = new LongTween(_balanceModel.Balance + runningWin, _rollupTotal, duration);
            _rollupTween.Completed += OnRollupCompleted;
            _rollupTween.Start();
            // The tween only moves while the ticker raises SecondsTicked. The next line passes the
            // delegate currently stored in ShowBalance, so views that subscribe after this call do
            // not receive the intermediate values.
            _ticker.SecondsTicked += _rollupTween.Update;
            _rollupTween.ValueUpdated += ShowBalance;
        }

        private void OnSkip(SkipWinSequenceBehaviour skipWinSequenceBehaviour)
        {
            Complete();
        }

        private void OnRollupCompleted(float value)
        {
            Complete();
        }

        /// <summary>
        /// Because of the null check, a skip arriving after the tween finished does not rerun the
        /// callback. OnComplete is still raised on every call, including skips when no rollup is
        /// running.
        /// </summary>
        private void Complete()
        {
            if (_rollupTween != null)
            {
                _ticker.SecondsTicked -= _rollupTween.Update;
                _rollupTween.Completed -= OnRollupCompleted;
                _rollupTween.ValueUpdated -= ShowBalance;

                ShowBalance(_rollupTotal);
                _rollupTween = null;
                
                // The callback is cleared before it runs, so a callback that starts a new rollup
                // keeps the fresh _completeCallback it sets.
                var tempCallback = _completeCallback;
                _completeCallback = null;
                tempCallback?.Invoke();
            }
            
            OnComplete?.Invoke();
        }

        /// <summary>
        /// A pending completion callback is dropped, not invoked. With the model nulled, any later
        /// ShowBalanceRollup takes the early path and calls its callback immediately.
        /// </summary>
        public void Dispose()
        {
            _balanceModel.BalanceUpdated -= OnUpdated;
            _winSequenceModel.SkipEvent -= OnSkip;

            if (_rollupTween != null)
            {
                _ticker.SecondsTicked -= _rollupTween.Update;
                _rollupTween.Completed -= OnRollupCompleted;
                _rollupTween.ValueUpdated -= ShowBalance;

                _completeCallback = null;
            }

            ShowBalance = null;
            _balanceModel = null;
        }
    }
}
