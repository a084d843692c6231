/*
 * Balance display model: events update the shown value and toggle visibility.
 */
using System;

namespace Raltero.Slots.Balance.View {
  public interface IBalancePM {
    event Action<long> UpdateDisplayedBalance;
    event Action SetVisibleRequested;
    event Action SetInvisibleRequested;

    long CurrentBalance { get; }
  }
}
