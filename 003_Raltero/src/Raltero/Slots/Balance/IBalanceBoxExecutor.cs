/*
 * Runs a timed balance rollup display with a completion callback.
 */
using System;

namespace Raltero.Slots.Balance {
  public interface IBalanceBoxExecutor {
    void ShowBalanceRollup(long totalWin, long runningWin, float duration, Action onCompleteCallback);
  }
}
