using System;
using Frame.Login;
using UnityEngine;

namespace Raltero.Services.NetworkServices
{
  /// <summary>
  /// Flags values are meant to be combined with bitwise OR.
  /// </summary>
  [Flags]
  public enum BalanceType
  {
    token = 0x00,
    loyalty = 0x01,
    credit = 0x02,
    all = 0x04
  }

  /// <summary>
  /// Cached balances. Changes reach listeners only through BalanceUpdated.
  /// </summary>
  public interface IBalanceModel
  {
    /// <summary>
    /// The current balance stored in the local cache
    /// </summary>
    long Balance { get; }

    /// <summary>
    /// The current credit balance stored in the local cache
    /// </summary>
    long CreditBalance { get; }

    /// <summary>
    /// The updated event is triggered anytime the SetBalance or AddToBalance methods are called.
    /// The first parameter is the old balance, the second is the new balance after any rounding etc.
    /// the third is the balance type.
    /// </summary>
    event Action<long, long, BalanceType> BalanceUpdated;

    /// <summary>
    /// Forcibly set the balance
    /// </summary>
    /// <param name="newBalance"></param>
    void SetBalance(long newBalance, BalanceType balanceType = BalanceType.token);

    /// <summary>
    /// Adjust the balance by a value, typically used when we bet or win, 
    /// but could be used to update when we get a loyalty award or a level up award, 
    /// or any other of the balance changing situations. This will trigger the 
    /// BalanceUpdatedEvent.
    /// </summary>
    /// <param name="amount">Positive or negative.. positive to add balance, negative to deduct balance.</param>
    void AddToBalance(long amount, BalanceType balanceType = BalanceType.token);

    /// <summary>
    /// Test to see if we can deduct a certain amount from the balance
    /// </summary>
    /// <param name="amount"></param>
    /// <returns>True if we (the player)has enough balance to pay for the amount, false if the balance is too low.</returns>
    bool CanWager(long amount, BalanceType balanceType = BalanceType.token);
  }
}
