/*
 * Wraps the Frame balance model with typed balance kinds, a credits switch read once from feature
 * config, and a BalanceUpdated event that re-raises Frame updates with the id parsed into a
 * BalanceType.
 */
using System;
using Raltero.Modules.Balance;
using UnityEngine;
using BalanceType = Raltero.Services.NetworkServices.BalanceType;
using IBalanceModel = Raltero.Services.NetworkServices.IBalanceModel;
using IFeatureConfigModel = Frame.FeatureConfig.IFeatureConfigModel;

namespace Raltero.Services.NetworkServices {
    public class BalanceModel : IBalanceModel {
        private readonly Frame.Balance.IBalanceModel _balanceModel;
        private readonly Frame.FeatureConfig.IFeatureConfigModel _featureConfig;
        /// <summary>
        /// Caches the credits.isEnabled lookup; once set, later config changes are not seen by this
        /// instance.
        /// </summary>
        private bool _isFetchedFromConfig = false;
        private bool _isCreditsEnabled = false;

        public event Action<long, long, BalanceType> BalanceUpdated; 

        public long Balance
        {
            get { return _balanceModel.GetBalance(null); }
        }
        
        public long CreditBalance
        {
            get
            {
                if (!IsCreditsEnabled) {
                    return 0;
                }
                return _balanceModel.GetBalance(BalanceType.credit.ToString());
            }

            private set => _balanceModel.SetBalance(value, BalanceType.credit.ToString());
        }

        private bool IsCreditsEnabled {
            get {
                if (_isFetchedFromConfig) {
                    return _isCreditsEnabled;
                }
                // The flag is marked fetched whether or not the key was found, so the lookup
                // happens only once.
                _featureConfig.TryGetConfigValueAsBool("credits.isEnabled", out _isCreditsEnabled);
                _isFetchedFromConfig = true;
                return _isCreditsEnabled;
            }
        }

        public BalanceModel(Frame.Balance.IBalanceModel balanceModel, IFeatureConfigModel featureConfig) {
            _balanceModel = balanceModel;
            _featureConfig = featureConfig;
            _balanceModel.BalanceUpdated += OnBalanceUpdated;
        }

        /// <summary>
        /// An id matching a BalanceType name in any case, such as "Credit", maps to that type; a
        /// null or unknown id makes Enum.Parse throw, the exception is dropped and token is kept,
        /// and the finally block raises the event in every case.
        /// </summary>
        private void OnBalanceUpdated(string balanceId, long oldValue, long newValue) {
            BalanceType balanceType = BalanceType.token;
            try {
                balanceType = (BalanceType) Enum.Parse(typeof(BalanceType), balanceId, ignoreCase:true);
            }
            catch (Exception) {
            }
            finally {
                BalanceUpdated?.Invoke(oldValue, newValue, balanceType);
            }
        }

        public void SetBalance(long newBalance, BalanceType balanceType = BalanceType.token)
        {
            _balanceModel.SetBalance(newBalance, balanceType.ToString());
        }

        public void AddToBalance(long amount, BalanceType balanceType = BalanceType.token)
        {
            _balanceModel.AdjustBalance(amount, balanceType.ToString());
        }

        public bool CanWager(long amount, BalanceType balanceType = BalanceType.token)
        {
            // Only token balances can be wagered: any other type returns false, and wagering 100
            // tokens against a balance of 80 also returns false.
            return balanceType == BalanceType.token && Balance >= amount;
        }
    }
}
