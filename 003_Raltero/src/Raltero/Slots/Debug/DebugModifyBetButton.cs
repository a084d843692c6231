/*
 * Moves the bet model's current coin value one step up or down its list of available coin values,
 * staying put at either end.
 */
using UnityEngine;
using System.Collections.Generic;
using Raltero.Slots.Bets;
using Zenject;

namespace Raltero.Slots.Debug
{
  public class DebugModifyBetButton : MonoBehaviour 
  {
    public IBetModel betModel;

    [Inject]
    public void Init(IBetModel betModel)
    {
      this.betModel = betModel;
    }

    public void IncreaseBet()
    {
      List<int> bets = betModel.AvailableCoinValues;
      // A current value missing from the list gives index -1, so IncreaseBet picks the first value
      // while DecreaseBet does nothing.
      int index = betModel.AvailableCoinValues.IndexOf(betModel.CurrentCoinValue);
      if(index < bets.Count - 1)
      {
        betModel.CurrentCoinValue = bets[index + 1];
      }
    }

    public void DecreaseBet()
    {
      List<int> bets = betModel.AvailableCoinValues;
      int index = betModel.AvailableCoinValues.IndexOf(betModel.CurrentCoinValue);
      if(index > 0)
      {
        betModel.CurrentCoinValue = bets[index - 1];
      }
    }
  }
}
