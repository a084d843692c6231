/*
 * Startup task that loads the available coin values into the bet model and optionally applies a
 * configured base bet. It then asks the user-preferred-bet service for a balance bucket and a
 * default bet, and picks an initial coin value from them. A missing bucket, or one below -1, takes
 * the legacy path, which matches the default bet, or 3.75% of the balance, against coin value
 * times base bet. Otherwise the default-bet index is shifted by the bucket, randomly raised by
 * zero, one or two levels, clamped, and lifted to a balance-tiered minimum. Every path ends in
 * SetCoinValue, which publishes the configuration, and then Complete.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Raltero.Slots.GameStates.SerializableConfig;
using Raltero.Common.Logger;
using Raltero.Modules.Games;
using Raltero.Services.NetworkServices;
using Raltero.Slots.Sequences;
using Raltero.Slots.Services.BetConfig;
using UnityEngine;
using Random = UnityEngine.Random;

namespace Raltero.Slots.Bets
{
    [SPKTask("LoadAvailableCoinValues")]
    public class LoadAvailableCoinValuesTask : AbstractTask
    {
        private readonly IBetModel betModel;
        private readonly IAvailableCoinValuesConfigVO coinValuesConfigVO;
        private readonly IBalanceModel _balanceModel;
        private readonly PublishBetConfiguration _publishBetConfiguration;
        private readonly IUserPreferredBet _userPreferredBet;

        // User Bet Configuration
        private int userBetIndex;
        /// <summary>
        /// Null means the service supplied no bucket, which selects the legacy path.
        /// </summary>
        private int? deltaBalanceBucket;
        private long userDefaultBet;

        public LoadAvailableCoinValuesTask(IBetModel betModel, IAvailableCoinValuesConfigVO coinValuesConfigVO, IBalanceModel balanceModel, PublishBetConfiguration publishBetConfiguration, IUserPreferredBet inUserPreferredBet)
        {
            _publishBetConfiguration = publishBetConfiguration;
            _userPreferredBet = inUserPreferredBet;
            this.betModel = betModel;
            _balanceModel = balanceModel;
            this.coinValuesConfigVO = coinValuesConfigVO;
            
            // Override requests are handled whenever the service raises them, independently of
            // Execute and task completion.
            _userPreferredBet.OnOverrideBetAmount += OnOverideBetAmount;
        }

        public override void Execute()
        {
            // Must come first, since every index lookup below reads AvailableCoinValues and the
            // base bet.
            betModel.AvailableCoinValues = coinValuesConfigVO.GetCoinValues();
            
            if (this.coinValuesConfigVO.ShouldUseConfiguredBaseBet())
            {
                betModel.CurrentBaseBet = this.coinValuesConfigVO.GetConfiguredBaseBet();
            }
            
            // Completion is asynchronous: the task completes inside this fetch callback, not when
            // Execute returns.
            _userPreferredBet.FetchUserPreferredBets(OnBetsFetched);
        }

        private void OnBetsFetched(int? inBucketId, long inDefaultBet)
        {
            this.deltaBalanceBucket = inBucketId;
            this.userDefaultBet = inDefaultBet;
            
            // Check if Bet Context is Legacy or User Preferred Bet
            if (!deltaBalanceBucket.HasValue || deltaBalanceBucket.HasValue && deltaBalanceBucket.Value < -1)
            {
                SetLegacyBets(userDefaultBet);
            }
            else
            {
                SetUserPreferredBets();
            }
        }

        private void SetUserPreferredBets()
        {
            RalteroLog.LogDebug($"UserBetConfig : User Preferred Bet");
            
            // Find the Bet Index Based on User Bucket and Default Bet Value
            FindBetIndexByUserBucket();
            
            // Find whether should increase to 1 or 2 levels
            ChangeBetLevelForGivenChance();

            // Check for Minimum Bet Requirements
            CheckeForBetThreshold();
            
            // Set the Coin Value
            SetCoinValue(betModel.AvailableCoinValues[userBetIndex]);
            Complete();
        }

        private void FindBetIndexByUserBucket()
        {
            int betIndexDelta = 0;
            
            // Bucket -1 moves one level up and bucket 1 one level down; other values leave the
            // found index. The shifted index may fall out of range and is clamped later.
            if (deltaBalanceBucket.Value == -1)
            {
                betIndexDelta++;
            }
            
            if (deltaBalanceBucket.Value == 1)
            {
                betIndexDelta--;
            }

            double value = userDefaultBet;
            userBetIndex = FindBetIndexInAvailableCoinValues(value);

            RalteroLog.LogDebug($"UserBetConfig : By User Bucket, betIndex = {userBetIndex} + {betIndexDelta}");
            userBetIndex += betIndexDelta;
        }
        
        /// <summary>
        /// Returns the last index whose coin value times base bet does not exceed the amount,
        /// stopping at the first one that does. It returns 0 when even the first exceeds it.
        /// Example: values 1, 2, 5 with base bet 100 and amount 250 give products 100, 200, 500, so
        /// the result is 1.
        /// </summary>
        private int FindBetIndexInAvailableCoinValues(double amount)
        {
            int index = 0;
            for (int i = 0; i < betModel.AvailableCoinValues.Count; i++)
            {
                float availableCoin = betModel.AvailableCoinValues[i] * this.betModel.CurrentBaseBet;

                if (availableCoin > amount)
                {
                    break;
                }

                index = i;
            }

            return index;
        }

        private void ChangeBetLevelForGivenChance()
        {
            float chanceOfDecrementBetLevel = 0.2f;
            float chanceOfIncrementBetLevel = 0.08f;
            
            // Update the Chance value from Backed if exists
            if (_userPreferredBet.GetBetIndexPercentage() != null)
            {
                List<int> percentages = _userPreferredBet.GetBetIndexPercentage();
                // At least two entries are read: the first sets the no-change band, the second the
                // width of the one-level band. Example: 20 and 8 reproduce the defaults.
                chanceOfDecrementBetLevel = percentages[0] / 100f;
                chanceOfIncrementBetLevel = percentages[1] / 100f;
            }
            
            RalteroLog.LogDebug($"UserBetConfig : Chance for bet level increment {chanceOfDecrementBetLevel}, {chanceOfIncrementBetLevel}");
            float chance = Random.Range(0f, 1f);

            // With the defaults, a roll below 0.2 keeps the index, 0.2 up to 0.28 raises it by
            // one, and 0.28 or more raises it by two.
            if (chance >= chanceOfDecrementBetLevel)
            {
                if (chance < chanceOfIncrementBetLevel + chanceOfDecrementBetLevel)
                {
                    // Set for up by 1
                    userBetIndex++;
                }
                else
                {   // Else Up by 2
                    userBetIndex += 2;
                }
            }

            RalteroLog.LogDebug($"UserBetConfig : Chance for bet level increment {chance}, betIndex = {userBetIndex}");
        }

        private void CheckeForBetThreshold()
        {
            long balance = _balanceModel.Balance;
            int minBetThreshold = 0;

            // Clamped before indexing, because the bucket shift and the random raise can push the
            // index past either end.
            CheckForBetIndexOutOfRange();

            int selectedBetCurrentBase = betModel.AvailableCoinValues[userBetIndex] * this.betModel.CurrentBaseBet;

            // Example: a balance of 250,000 falls in the 5,000 tier. A balance below 1,000 keeps
            // the threshold at 0, so the bet is never lifted.
            if (balance >= 1000 && balance < 100000)
            {
                // Implement For 1K users
                minBetThreshold = 1000;
            }
            else if(balance >= 100000 && balance < 1000000)
            {
                // Implement For 100K users
                minBetThreshold = 5000;
            }
            else if(balance >= 1000000 && balance < 10000000)
            {
                //Implement For 1 Million users
                minBetThreshold = 15000;
            }
            else if(balance >= 10000000 && balance < 100000000)
            {
                //Implement For 10 Million users
                minBetThreshold = 50000;
            }
            else if(balance >= 100000000)
            {
                //Implement For 100 Million users
                minBetThreshold = 500000;
            }

            if (selectedBetCurrentBase < minBetThreshold)
            {
                ForceBetToMinimumThreshold(minBetThreshold);
            }

            // Clamped again because ForceBetToMinimumThreshold can step one past the last index
            // when no coin reaches the threshold.
            CheckForBetIndexOutOfRange();
            
            RalteroLog.LogDebug($"UserBetConfig : CheckForMaximumBetExceeded, betIndex = {userBetIndex}");
        }

        private void CheckForBetIndexOutOfRange()
        {
            if (userBetIndex < 0)
            {
                userBetIndex = 0;
            }
            
            if (userBetIndex >= betModel.AvailableCoinValues.Count)
            {
                userBetIndex = betModel.AvailableCoinValues.Count - 1;
            }
        }

        private void ForceBetToMinimumThreshold(int minBetThreshold)
        {
            // The lookup gives the last index at or below the threshold; stepping up once when it
            // is below gives the first one reaching it. Example: values 1, 2, 5, base 1,000,
            // threshold 15,000 give index 2, then 3, clamped back to 2 by the caller.
            int newIndex = FindBetIndexInAvailableCoinValues(minBetThreshold);

            if (betModel.AvailableCoinValues[newIndex] * this.betModel.CurrentBaseBet < minBetThreshold)
            {
                newIndex++;
            }

            RalteroLog.LogDebug($"UserBetConfig : ForceBetToMinimumThreshold, betInex = {newIndex}");
            userBetIndex = newIndex;
        }
       
        /// <summary>
        /// Logic is from bet config in afp v2
        /// This logic takes the user's current balance and finds an appropriate bet up to a predefined percentage of the user's balance
        /// </summary>
        private void SetLegacyBets(long amount = 0) {
            RalteroLog.LogDebug("UserBetConfig : Legacy Bet"); 
            
            if (amount > 0)
            {    
                // The lookup reads the field userDefaultBet, which equals amount for the only
                // caller.
                int betIndex = FindBetIndexInAvailableCoinValues(Convert.ToDouble(userDefaultBet));
                SetCoinValue(betModel.AvailableCoinValues[betIndex]);
            }
            else
            {
                int defaultCoin = CalculateDefaultCointValue();
                SetCoinValue(defaultCoin);
            }

            Complete();
        }

        /// <summary>
        /// Calculates the default coin value
        /// </summary>
        /// <returns>the default coin value or the lowest if balance is too small</returns>
        private int CalculateDefaultCointValue()
        {
            // The balance is compared with the raw first coin value, while the lookup below
            // multiplies coin values by the base bet.
            int defaultCoinValue = betModel.AvailableCoinValues[0];
            
            //if the player's balance is lower than all available coin values, return the lowest
            if (_balanceModel.Balance < defaultCoinValue)
            {
                return defaultCoinValue;
            }

            double legacyBetPercent = GetLegacyBetPercent();
            
            int betIndex = FindBetIndexInAvailableCoinValues(legacyBetPercent);
            return betModel.AvailableCoinValues[betIndex];
        }

        /// <summary>
        /// Calculates the Percentage of the user's balance 
        /// </summary>
        /// <returns>Returns the percentage of user's balance</returns>
        private double GetLegacyBetPercent()
        {
            // Example: a balance of 200,000 gives a target of 7,500 for coin value times base bet.
            return Convert.ToDouble(_balanceModel.Balance * 0.0375);
        }

        private void OnOverideBetAmount(long amount)
        {
            int index = FindBetIndexInAvailableCoinValues(amount);
            SetCoinValue(betModel.AvailableCoinValues[index]);
        }

        /// <summary>
        /// Sets the current coin value and publishes and bet configuration update
        /// </summary>
        private void SetCoinValue(int betAmount)
        {
            betModel.CurrentCoinValue = betAmount;

            // Both lookups compare raw coin values, not values times base bet, with the balance;
            // when none fits, both are 0. Example: values 1, 2, 5 and balance 3 give min 1 and max
            // 2.
            int maxBetBalance = betModel.AvailableCoinValues.LastOrDefault(x => x <= _balanceModel.Balance);
            int minBetBalance = betModel.AvailableCoinValues.FirstOrDefault(x => x <= _balanceModel.Balance);

            _publishBetConfiguration(minBetBalance, betAmount, maxBetBalance, betModel.AvailableCoinValues, this.betModel.CurrentBaseBet);
        }
    }
}
