/*
 * Holds coin values, a configured base bet with a flag to use it, and a bet-data-from-server flag,
 * each with a getter and a setter.
 */
using System.Collections.Generic;

namespace Raltero.Slots.Bets {
  public interface IAvailableCoinValuesConfigVO {
    List<int> GetCoinValues();
    bool ShouldUseConfiguredBaseBet();
    void SetShouldUseConfiguredBaseBet(bool value);
    int GetConfiguredBaseBet();
    void SetConfiguredBaseBet(int value);
    bool GetBetDataFromServer();
    void SetBetDataFromServer(bool value);
    void SetCoinValues(List<int> allowedMultipliers);
  }
}
