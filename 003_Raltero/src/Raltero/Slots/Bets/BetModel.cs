/*
 * Holds the player's bet as a coin value picked from an ordered list, multiplied by a base bet,
 * and raises Updated when either input changes through its properties. IncreaseBet and DecreaseBet
 * move one position along the list, stop at both ends, and report the new total and coin value
 * through the analytics delegate, so Init must inject it first. NextIncreaseBetValue and
 * NextDecreaseBetValue compute the total that the same step would give without changing any state.
 */
using System;
using System.Collections.Generic;
using Raltero.Modules.Games;
using Raltero.Slots.Services.Providers;
using Raltero.Slots.Services.Providers.Exceptions;
using Zenject;

namespace Raltero.Slots.Bets
{
    public class BetModel : IBetModel, IDisposable
    {
        private int                        currentCoinValue;
        private int                        currentBaseBet;
        private List<int>                  availableCoinValues = new List<int>();

        private PublishBetLevelChangedEvent BetLevelChangedAnalyticsDelegate;

        public event Action Updated;

        [Inject]
        public void Init(PublishBetLevelChangedEvent betLevelChangedAnalyticsDelegate)
        {
            BetLevelChangedAnalyticsDelegate = betLevelChangedAnalyticsDelegate;
        }

        public int CurrentBaseBet
        {
            get { return currentBaseBet; }
            set
            {
                currentBaseBet = value;
                Updated?.Invoke();
            }
        }

        public int CurrentCoinValue
        {
            get { return currentCoinValue; }
            set
            {
                // Only values in the current list are accepted; for example, with [1, 2, 5],
                // setting 3 throws with a message ending "1 , 2 , 5 , ".
                if (!availableCoinValues.Contains(value))
                {
                    string possibleValues = "";
                    foreach (var coinValue in availableCoinValues)
                    {
                        possibleValues += coinValue + " , ";
                    }
                    throw new InvalidCoinValueIndexException(
                        "The coin value be one of the following: " + possibleValues);
                }

                currentCoinValue = value;
                Updated?.Invoke();
            }
        }

        public List<int> AvailableCoinValues
        {
            get { return availableCoinValues; }
            set
            {
                // Replacing the list does not recheck a coin value that is already set, and it
                // raises Updated only when the fallback below assigns one; an empty list with no
                // coin value yet makes the index below throw.
                availableCoinValues = value;
                //If the current coin value is not initialized the first value of the available list is set
                if (currentCoinValue == 0)
                {
                    CurrentCoinValue = availableCoinValues[0];
                }
            }
        }

        public int CurrentTotalBet
        {
            // With coin value 2 and base bet 50 the total is 100; it stays 0 until both are set.
            get { return currentCoinValue * CurrentBaseBet; }
        }

        public void IncreaseBet()
        {
            // If the current coin value is not in the list, IndexOf gives -1, so a non-empty list
            // moves to its first entry.
            var index = availableCoinValues.IndexOf(currentCoinValue);
            if (index < availableCoinValues.Count - 1)
            {
                CurrentCoinValue = availableCoinValues[index + 1];
                // Called after the setter, so the delegate receives the new total; at the last
                // entry nothing changes and nothing is reported.
                BetLevelChangedAnalyticsDelegate(CurrentTotalBet, CurrentCoinValue);
            }
        }

        public void DecreaseBet()
        {
            // An index of -1 from a missing coin value leaves the bet unchanged, just as index 0
            // does.
            var index = availableCoinValues.IndexOf(currentCoinValue);
            if (index > 0)
            {
                CurrentCoinValue = availableCoinValues[index - 1];
                BetLevelChangedAnalyticsDelegate(CurrentTotalBet, CurrentCoinValue);
            }
        }


        public int NextIncreaseBetValue()
        {
            var index = availableCoinValues.IndexOf(currentCoinValue);
            if (index < availableCoinValues.Count - 1)
            {
                // With [1, 2, 5], coin value 2 and base bet 50 this returns 250; at the last entry
                // the current total is returned instead.
                return availableCoinValues[index + 1] * CurrentBaseBet;
            }

            return CurrentCoinValue * CurrentBaseBet;
        }

        public int NextDecreaseBetValue()
        {
            var index = availableCoinValues.IndexOf(currentCoinValue);
            if (index > 0)
            {
                // With [1, 2, 5], coin value 2 and base bet 50 this returns 50; at the first entry
                // the current total is returned instead.
                return availableCoinValues[index - 1] * CurrentBaseBet;
            }

            return CurrentCoinValue * CurrentBaseBet;
        }

        public void Dispose()
        {
            // Drops all subscribers so that the model no longer holds references to them.
            Updated = null;
        }
    }
}
