/*
 * A yes/no check for whether the current win has a playable sound. It uses the same candidates as
 * WinAudioTask: winning symbols first, then multipliers after substitution is resolved. Unlike
 * that task, it picks bonus audio only from IsFreespinsCondition. A candidate counts only if its
 * dictionary entry has a non-null AudioClip. It returns true at the first match, so priority order
 * does not matter here.
 */
using System.Collections.Generic;
using Raltero.Slots.GameFeatures.Freespins.Conditions;
using Raltero.Slots.GameFeatures.Multiplier;
using Raltero.Slots.GameStates.SerializableConfig;
using Raltero.Slots.Reels.Models;
using Raltero.Slots.Sequences.Conditions;
using Raltero.Slots.Services.Providers;
using Raltero.Slots.Symbols;
using UnityEngine;
using Zenject;

namespace Raltero.Slots.WinPresentation.WinLines
{
    [SPKCondition("WinningSymbolHasAudio")]
    public class WinningSymbolHasAudioCondition : ICondition
    {
        private IWinDataProvider winDataProvider;
        private IMultiplierModel multiplierModel;
        private WinAudioController winAudioController;
        private IReelsReplacementModel reelsReplacementModel;
        /// <summary>
        /// Only the free-spins condition is used here. A round flagged only as the next-round
        /// free-spin exit therefore reads the base dictionary in this check.
        /// </summary>
        private IsFreespinsCondition isFreespinsCondition;
        [Inject]
        public void Init(IInstantiator instantiator, IWinDataProvider winDataProvider, IMultiplierModel multiplierModel, WinAudioController winAudioController, IReelsReplacementModel reelsReplacementModel)
        {
            this.winDataProvider = winDataProvider;
            this.multiplierModel = multiplierModel;
            this.winAudioController = winAudioController;
            this.reelsReplacementModel = reelsReplacementModel;
            isFreespinsCondition = instantiator.Instantiate<IsFreespinsCondition>();
        }

        public bool isMet()
        {
            // True selects the base dictionary; a missing condition also falls back to base.
            var isBase = isFreespinsCondition != null ? !isFreespinsCondition.isMet() : true;

            Dictionary<string, KeyValuePair<int, AudioClip>> audioDictionary =
                    winAudioController.GetWinAudio(isBase);
            foreach (var win in winDataProvider.GetWinLines())
            {
                // A winning SymbolID that is not a key in the dictionary is skipped.
                if (audioDictionary.TryGetValue(win.SymbolID, out var symbolAudio) && symbolAudio.Value != null) return true;
            }

            List<MultiplierVO> multipliers = multiplierModel.GetMultipliers();
            // Multipliers are checked only when the model reports at least one.
            if (multiplierModel.GetMultipliers().Count > 0)
            {
                multipliers.Sort((x, y) => x.Value > y.Value ? -1 : 1);
                // After this call, names are substitution names. Multipliers without a matching
                // substitution are no longer candidates.
                multipliers = ResolveSubstitutionAndMultiplierList(multipliers);

                foreach (var multiplier in multipliers)
                {
                    // An entry whose clip is null does not count, even when its key is present.
                    if (audioDictionary.TryGetValue(multiplier.Name, out var multiplierAudio) && multiplierAudio.Value != null) return true;
                }
            }

            return false;
        }
        /// <summary>
        /// Same matching as in WinAudioTask: each multiplier gives one renamed copy per
        /// substitution with an equal Name and Multiplier.
        /// </summary>
        private List<MultiplierVO> ResolveSubstitutionAndMultiplierList(List<MultiplierVO> multiplierList)
        {
            List<MultiplierVO> multipliers = new List<MultiplierVO>();
            List<SubstitutionVO> substitutionList = reelsReplacementModel.GetSubstitutionList();

            foreach (var multiplier in multiplierList) {
                foreach (var substitution in substitutionList) {
                    if (multiplier.Name == substitution.Name && multiplier.Value == substitution.Multiplier) {
                        multipliers.Add(new MultiplierVO(multiplier.Coordinates, substitution.SubstitutionName, multiplier.Value));
                    }
                }
            }

            return multipliers;
        }
    }
}
