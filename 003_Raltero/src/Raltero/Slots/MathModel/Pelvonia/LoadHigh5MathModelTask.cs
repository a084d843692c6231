/*
 * Copies the parsed init response into the runtime reel and symbol models once the init data has
 * been parsed. It indexes symbols by id and registers the base-game and free-spins strips as
 * arrays of symbol names. Along the way it sets default stops and replacement names.
 */
using System.Collections.Generic;
using System.Linq;
using Raltero.Slots.GameStates;
using Raltero.Slots.GameStates.SerializableConfig;
using Raltero.Slots.MathModel.Pelvonia.VO;
using Raltero.Slots.Reels.Models;
using Raltero.Slots.Sequences;
using Zenject;

namespace Raltero.Slots.MathModel.Pelvonia
{
    [SPKTask("LoadHigh5MathModelTask")]
    public class LoadHigh5MathModelTask : AbstractTask
    {
        private IHigh5InitConfigModel high5InitConfigModel;
        private IReelsModel reelsModel;
        private IHigh5SymbolsModel high5SymbolsModel;
        private IReelsReplacementModel replacementModel;

        [Inject]
        public void Initialize(IReelsModel reelsModel, IHigh5InitConfigModel high5InitConfigModel,
            IHigh5SymbolsModel high5SymbolsModel, IReelsReplacementModel replacementModel)
        {
            this.reelsModel = reelsModel;
            this.high5InitConfigModel = high5InitConfigModel;
            this.high5SymbolsModel = high5SymbolsModel;
            this.replacementModel = replacementModel;
        }

        public override void Execute()
        {
            var initResponse = high5InitConfigModel.GetInitResponse();

            // ToDictionary throws ArgumentException when two symbols share an id.
            Dictionary<int, High5SymbolVO> symbols =
                initResponse.Symbols.ToDictionary(t => t.Id, t => t);

            high5SymbolsModel.Populate(symbols);
            AddReelInfoToMathModel(GameModeEnum.BASEGAME.ToString(), initResponse.ReelStrips, symbols);
            // Free spins reuse the base strips when the response has no bonus strips.
            if (initResponse.BonusReelStrips != null && initResponse.BonusReelStrips.Count > 0)
            {
                AddReelInfoToMathModel(GameModeEnum.FREESPINS.ToString(), initResponse.BonusReelStrips, symbols);
            }
            else
            {
                AddReelInfoToMathModel(GameModeEnum.FREESPINS.ToString(), initResponse.ReelStrips, symbols);
            }

            Complete();
        }

        /// <summary>
        /// Converts each strip of ids to names through the symbol dictionary, so an id missing from
        /// it throws. Each call also sets the base-game default stops and the replacement names, so
        /// Execute applies them twice with the same values.
        /// </summary>
        private void AddReelInfoToMathModel(string gameModel, List<List<int>> reelSet,
            Dictionary<int, High5SymbolVO> symbols)
        {
            var reelsProviders = new List<ReelSymbolsProvider>();
            foreach (var reelStripInfo in reelSet)
            {
                var reelSymbols = new List<string>();
                foreach (var symbolId in reelStripInfo)
                {
                    reelSymbols.Add(symbols[symbolId].Name);
                }

                reelsProviders.Add(new ReelSymbolsProvider(reelSymbols.ToArray()));
            }

            // Registers the strips under the mode name string; BASEGAME and FREESPINS come from
            // the enum's ToString.
            reelsModel.AddReelGridReelSymbols(gameModel.ToString(), reelsProviders.ToArray());
            reelsModel.SetDefaultReelStops(high5InitConfigModel.GetInitResponse().DefaultReelStops);
            replacementModel.SetReelSymbolReplacements(high5InitConfigModel.GetReplacementSymbolsList());
        }
    }
}
