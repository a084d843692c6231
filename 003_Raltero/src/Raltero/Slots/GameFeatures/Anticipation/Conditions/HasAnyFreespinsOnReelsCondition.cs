/*
 * Decides whether the current spin result shows a configured anticipation symbol on one of that
 * configuration's trigger reels. It builds a per-reel map from the anticipation model's
 * configurations and the spin data provider's reel grid, then ORs the map's values. Both
 * dependencies come from Init, which must run before isMet.
 */
using System.Collections.Generic;
using Raltero.Slots.GameStates.SerializableConfig;
using Raltero.Slots.Sequences.Conditions;
using Raltero.Slots.Services.Providers;
using Zenject;

namespace Raltero.Slots.GameFeatures.Anticipation.Conditions
{
    /// <summary>
    /// Returns true when any reel named by any configuration holds one of its symbols. No
    /// configurations at all gives false.
    /// </summary>
    [SPKCondition("HasAnyFreespinsOnReelsCondition", isNot: false, Description = "Checks if ANY of the anticipation configurations are met in ANY of the reels")]
    public class HasAnyFreespinsOnReelsCondition : ICondition
    {
        private IAnticipationModel anticipationModel;
        private ISpinDataProvider spinDataProvider;
        
        [Inject]
        public void Init(IAnticipationModel anticipationModel, ISpinDataProvider spinDataProvider)
        {
            this.spinDataProvider = spinDataProvider;
            this.anticipationModel = anticipationModel;
        }

        public bool isMet()
        {
            bool anyReelDone = false;
            foreach (bool reelDone in AreAnticipationSymbolsOnReels().Values)
            {
                anyReelDone |= reelDone;
            }

            return anyReelDone;
        }

        private bool HasAnticipationSymbol(string symbol, int reelIndex)
        {
            return spinDataProvider.GetReelGridSymbols()[reelIndex].Contains(symbol);
        }
        
        private Dictionary<int, bool> AreAnticipationSymbolsOnReels()
        {
            // Maps each reel index named by any configuration to whether some configuration naming
            // it has its symbol there. Example: config A (symbol X, reels 0 and 1) and config B
            // (symbol Y, reel 1); if reel 1 lacks X but holds Y, A leaves reel 1 false and B then
            // sets it true.
            Dictionary<int, bool> OnReels = new Dictionary<int, bool>();
            foreach (AnticipationConfiguration anticipationConfig in anticipationModel.AnticipationConfigurations)
            {
                foreach (int reelIndex in anticipationConfig.ReelIndexesTriggeringAnticipation)
                {
                    if (!OnReels.ContainsKey(reelIndex))
                    {
                        OnReels.Add(reelIndex, false);
                    }
                    else if (OnReels[reelIndex])
                    {
                        // A reel already found true skips the grid lookup for later
                        // configurations.
                        continue;
                    }

                    if (HasAnticipationSymbol(anticipationConfig.Symbol, reelIndex))
                    {
                        OnReels[reelIndex] = true;
                    }
                }
            }

            return OnReels;
        }
    }
}
