/*
 * Condition met when at least one anticipation configuration has its symbol on every reel it
 * lists. Configurations are tried in order and the first full match returns true at once; a
 * configuration with an empty reel list is skipped, and with no match, or no configurations, the
 * result is false. Init supplies the model and spin data provider and must run first.
 */
using Raltero.Slots.GameStates.SerializableConfig;
using Raltero.Slots.Sequences.Conditions;
using Raltero.Slots.Services.Providers;
using Zenject;

namespace Raltero.Slots.GameFeatures.Anticipation.Conditions
{
    [SPKCondition("HasFreespinsOnReelsCondition", isNot: false)]
    public class HasFreespinsOnReelsCondition : IHasFreespinsOnReelsCondition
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
            foreach (AnticipationConfiguration anticipationConfig in anticipationModel.AnticipationConfigurations)
            {
                if (anticipationConfig.ReelIndexesTriggeringAnticipation.Count > 0)
                {
                    // The result is seeded from the first listed reel and the loop then walks
                    // every listed reel, breaking at the first miss. Example: symbol X on reels 0
                    // and 2 but not 1, with list [0, 1, 2], stops at reel 1 and this configuration
                    // fails.
                    bool allReelsDone = HasAnticipationSymbol(anticipationConfig.Symbol, anticipationConfig.ReelIndexesTriggeringAnticipation[0]);
                    foreach (int reelIndex in anticipationConfig.ReelIndexesTriggeringAnticipation)
                    {
                        allReelsDone = allReelsDone && HasAnticipationSymbol(anticipationConfig.Symbol, reelIndex);
                        if (!allReelsDone)
                        {
                            break;
                        }
                    }

                    if(allReelsDone)
                    {
                        return true;
                    }
                }
            }

            return false;
        }

        private bool HasAnticipationSymbol(string symbol, int reelIndex)
        {
            return spinDataProvider.GetReelGridSymbols()[reelIndex].Contains(symbol);
        }
    }
}
