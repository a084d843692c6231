/*
 * Sequence task that sets the Intensity float only on tiles whose symbol ID is in a configured
 * list, then completes at once. The reel given by the reel-with-potential-wins parameter reads its
 * tiles from the reel tiles provider; every other reel reads them from the visible stopped tiles
 * model.
 */
using Raltero.Slots.GameFeatures.Paytable;
using Raltero.Slots.GameStates.SerializableConfig;
using Raltero.Slots.Reels.Models;
using Raltero.Slots.Reels.Providers;
using Raltero.Slots.Services.Providers;
using Raltero.Slots.Sequences;
using Raltero.Slots.Tiles;
using Zenject;

namespace Raltero.Slots.GameFeatures.SymbolDimming.Tasks
{
    [SPKTask("DimPotentialWinSymbols")]
    [SPKParameter("Config", typeof(DimSymbolConfigVO), Index = 0)]
    [SPKParameter("Reel with potential wins", typeof(int), Index = 1)]
    public class DimPotentialWinSymbolsTask : AbstractTask
    {
        private const string INTENSITY_PARAMETER = "Intensity";

        private ISpinDataProvider _spinDataProvider;
        private IPaylinesModel _paylinesModel;
        private IReelTilesProvider _reelTilesProvider;
        private IVisibleStoppedTilesModel _visibleStoppedTilesModel;
        private int _numberOfReels;
        private string[] _symbolsToDim;        
        private float _intensity;
        private int _reelWithPotentialWins;

        public DimPotentialWinSymbolsTask(DimSymbolConfigVO config, 
                                         int reelWithPotentialWins, 
                                         ISpinDataProvider spinDataProvider, 
                                         IPaylinesModel paylinesModel, 
                                         IReelTilesProvider reelTilesProvider, 
                                         IVisibleStoppedTilesModel visibleStoppedTilesModel, 
                                         [Inject(Id = "NumberOfReels")] int numberOfReels)
        {
            _spinDataProvider = spinDataProvider;
            _paylinesModel = paylinesModel;
            _reelTilesProvider = reelTilesProvider;
            _visibleStoppedTilesModel = visibleStoppedTilesModel;
            _numberOfReels = numberOfReels;
            // SymbolCombinationParser splits the config's symbolIds string into individual IDs
            // once, at construction.
            _symbolsToDim = SymbolCombinationParser.GetSymbolsPerCombination(config.symbolIds);
            _intensity = config.intensity;
            _reelWithPotentialWins = reelWithPotentialWins;
        }

        public override void Execute()
        {
            for (int i = 0; i < _numberOfReels; i++)
            {
                // For example, with 5 reels and reel 2 as the potential-win reel, reels 0, 1, 3
                // and 4 use the visible stopped tiles and reel 2 uses the provider's tiles. A
                // value outside 0 to 4 makes every reel use the stopped tiles.
                ITileView[] tiles = _reelWithPotentialWins == i ? _reelTilesProvider.GetTilesOnReel(i).ToArray() : _visibleStoppedTilesModel.GetTilesOnReel(i).ToArray();
                foreach (var tile in tiles)
                {
                    foreach (var symbolToDim in _symbolsToDim)
                    {
                        if (tile.SymbolId == symbolToDim)
                        {
                            // The first matching ID ends the search, so each tile is set at most
                            // once; a match on a tile without an animator is skipped.
                            if (tile.TileAnimator == null) { break; }
                            tile.TileAnimator.Animator.SetFloat(INTENSITY_PARAMETER, _intensity);
                            break;
                        }
                    }
                }
            }
            Complete();
        }
    }
}
