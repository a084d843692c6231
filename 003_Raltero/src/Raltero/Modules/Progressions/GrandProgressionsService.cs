/*
 * Extends the default progressions service in two ways: it turns game bets and bingo results into
 * experience for the default progression, and it builds typed reward products from product
 * dictionaries. Experience amounts come from the current machine's configuration, which is fetched
 * through the game configuration helper's callback and looked up by an event key chosen from the
 * machine's sublobby.
 */
using System;
using System.Collections.Generic;
using Frame.Authentication;
using Frame.Logger;
using Frame.Networking;
using Frame.Orchestration;
using Frame.Progressions;
using Frame.Rewards;
using Seam.SDK;
using Seam.SDK.Core;
using Seam.SDK.Progressions.Model;
using Seam.SDK.Progressions.Model.Response;
using Seam.SDK.store.Model;
using Raltero.Modules.Games;
using Raltero.Modules.Rewards;
using Raltero.Modules.Navigation;
using UnityEngine;
using Object = UnityEngine.Object;

namespace Raltero.Modules.Progressions
{
    public class GrandProgressionsService : DefaultProgressionsService
    {
        private readonly string _balanceRewardAttributeSet;
        private readonly string _machineRewardAttributeSet;
        private readonly GameConfigurationHelper _gameConfigHelper;
        
        public GrandProgressionsService(
            string balanceRewardAttributeSet, 
            string machineRewardAttributeSet, 
            SeamEnvironment environment, 
            SeamOptions options, 
            ProgressionsModel progressionsModel, 
            ProgressionsConfig progressionsConfig, 
            ProgressionMapsModel progressionMapsModel,
            ProgressionMapsConfig progressionMapConfig,
            IAuthenticationService authenticationService,
            GameConfigurationHelper gameConfigHelper) 
            : base(environment, options, progressionsModel, progressionsConfig, progressionMapsModel, progressionMapConfig, authenticationService)
        {
            _balanceRewardAttributeSet = balanceRewardAttributeSet;
            _machineRewardAttributeSet = machineRewardAttributeSet;
            _gameConfigHelper = gameConfigHelper;
        }

        public void ContributeGameBet()
        {
            _gameConfigHelper.GetCurrentMachineConfig(ContributeBet);
        }

        /// <summary>
        /// Sublobby is compared case-insensitively by lowercasing: slots use the spin key, cards
        /// use hand, and anything else, bingo included, uses start. For a machine with sublobby
        /// Slots and contributions {spin: 5}, 5 is contributed; a null config contributes nothing.
        /// </summary>
        private void ContributeBet(GameMachineRewardProduct machineConfig)
        {
            if (machineConfig != null)
            {
                var xp = 0;
                if (machineConfig.Sublobby.ToLower() == "slots")
                {
                    xp = GetXP(machineConfig, "spin");
                } else if (machineConfig.Sublobby.ToLower() == "cards")
                {
                    xp = GetXP(machineConfig, "hand");
                }
                else
                {
                    xp = GetXP(machineConfig, "start");
                }
                
                // A missing event key still reaches this call, with 0 experience.
                ContributeProgression(_progressionsConfig.DefaultId, xp);
            }
        }

        public void ContributeBingoResult()
        {
            _gameConfigHelper.GetCurrentMachineConfig(ContributeBingoGameEnd);
        }

        private void ContributeBingoGameEnd(GameMachineRewardProduct machineConfig)
        {
            // Only bingo machines earn end-of-game experience; a result on any other sublobby is
            // ignored.
            if (machineConfig != null && machineConfig.Sublobby.ToLower() == "bingo") 
            {
                ContributeProgression(_progressionsConfig.DefaultId, GetXP(machineConfig, "end"));
            }
        }

        private int GetXP(GameMachineRewardProduct config, string eventType)
        {
            var xp = 0;
            // TryGetValue writes the default 0 when the key is absent, so a missing event key
            // yields 0 rather than an error.
            config.ExpContribution.TryGetValue(eventType, out xp);
            return xp;
        }
        
        /// <summary>
        /// Chooses the product class by comparing the attribute set id against the two configured
        /// ids, falling back to a plain RewardProduct. Prices, store ids, promo data and original
        /// data are left null, and a dictionary for which ProductModelFromDictionary returns null
        /// gives null.
        /// </summary>
        protected override RewardProduct RewardProductFromDictionary(Dictionary<string, object> product)
        {
            var safeProductModel = ProductModelFromDictionary(product);
            if (safeProductModel != null)
            {
                if (safeProductModel.attributeSet._id == _balanceRewardAttributeSet)
                {
                    return new GrandBalanceRewardProduct(safeProductModel._id, safeProductModel.name, null, null, safeProductModel.attributeSet.attributes, null);
                }
                else if (safeProductModel.attributeSet._id == _machineRewardAttributeSet)
                {
                    return new GameMachineRewardProduct(safeProductModel._id, safeProductModel.name, null, null, safeProductModel.attributeSet.attributes, null);
                }
                
                return new RewardProduct(
                    sku: safeProductModel._id,
                    name: safeProductModel.name,
                    prices: null,
                    storeIds: null,
                    attributes: safeProductModel.attributeSet.attributes,
                    promoData: null,
                    originalData: null);
            }

            return null;
        }
    }
}
