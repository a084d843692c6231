/*
 * Sequence task that sets the Intensity float on every tile across reels 0 to NumberOfReels - 1
 * whose symbol ID appears in a configured list, then completes in the same call. The list and the
 * intensity come from a DimSymbolConfigVO, which DimPotentialWinSymbolsTask also uses.
 */
using Raltero.Slots.GameStates.SerializableConfig;
using Raltero.Slots.Reels.Providers;
using Raltero.Slots.Sequences;
using Raltero.Slots.Tiles;
using Zenject;

namespace Raltero.Slots.GameFeatures.SymbolDimming.Tasks
{
    /// <summary>
    /// Config payload: symbolIds is one string that SymbolCombinationParser splits into separate
    /// IDs, and intensity is the float written to matching tiles.
    /// </summary>
    public class DimSymbolConfigVO
    {
        public string symbolIds;
        public float intensity;
    }

    [SPKTask("DimSymbolsWithIds")]
    [SPKParameter("Config", typeof(DimSymbolConfigVO))]
    public class DimSymbolsWithIdsTask : AbstractTask
    {
        private const string INTENSITY_PARAMETER = "Intensity";

        private IReelTilesProvider _reelTilesProvider;
        private int _numberOfReels;
        private string[] _symbolIds;
        private float _intensity;

        public DimSymbolsWithIdsTask(IReelTilesProvider reelTilesProvider, [Inject(Id = "NumberOfReels")] int numberOfReels, DimSymbolConfigVO config)
        {
            _reelTilesProvider = reelTilesProvider;
            _numberOfReels = numberOfReels;
            _symbolIds = SymbolCombinationParser.GetSymbolsPerCombination(config.symbolIds);
            _intensity = config.intensity;
        }

        public override void Execute()
        {
            for (int i = 0; i < _numberOfReels; i++)
            {
                ITileView[] tiles = _reelTilesProvider.GetTilesOnReel(i).ToArray();
                foreach (var tile in tiles)
                {
                    foreach (var symbolId in _symbolIds)
                    {
                        if (tile.SymbolId == symbolId)
                        {
                            // Breaking on the first match sets each tile at most once; a matching
                            // tile with no animator is left as it is.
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
