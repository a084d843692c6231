/*
 * Holds coin value and base bet with a read-only total and raises Updated. It steps the bet up or
 * down or previews the next value.
 */
using System;
using System.Collections.Generic;

namespace Raltero.Slots.Bets {
  public interface IBetModel {
    List<int> AvailableCoinValues { get; set; }
    int CurrentCoinValue { get; set; }
    int CurrentBaseBet { get; set; }
    
    int CurrentTotalBet { get; }

    event Action Updated;

    void IncreaseBet();
    void DecreaseBet();
    int NextIncreaseBetValue();
    int NextDecreaseBetValue();
  }
}
