/*
 * Balance-box model exposing a long-valued show event, a completion event and its current balance.
 */
using System;

namespace Raltero.Slots.Balance {
  public interface IBalanceBoxPM {
    event Action<long> ShowBalance;
    event Action OnComplete;
    /// <summary>Visible for testing.</summary>
    long CurrentBalance { get; }
  }
  
  public delegate void ShowBalance();
  public delegate void HideBalance();
}
