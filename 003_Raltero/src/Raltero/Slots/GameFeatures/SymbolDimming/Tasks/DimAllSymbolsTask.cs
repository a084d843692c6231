/*
 * Sequence task that writes one intensity value into the Intensity float of every tile animator on
 * reels 0 to NumberOfReels - 1, then completes in the same call.
 */
using Raltero.Slots.GameStates.SerializableConfig;
using Raltero.Slots.Reels.Providers;
using Raltero.Slots.Sequences;
using Raltero.Slots.Tiles;
using Zenject;

namespace Raltero.Slots.GameFeatures.SymbolDimming.Tasks
{
    [SPKTask("DimAllSymbols")]
    [SPKParameter("Intensity", typeof(float))]
    public class DimAllSymbolsTask : AbstractTask
    {
        private const string INTENSITY_PARAMETER = "Intensity";

        private IReelTilesProvider _reelTilesProvider;
        private int _numberOfReels;
        private float _intensity;

        /// <summary>
        /// The reel count is the container value bound with the id NumberOfReels.
        /// </summary>
        public DimAllSymbolsTask(IReelTilesProvider reelTilesProvider, [Inject(Id = "NumberOfReels")] int numberOfReels, float intensity)
        {
            _reelTilesProvider = reelTilesProvider;
            _numberOfReels = numberOfReels;
            _intensity = intensity;
        }

        public override void Execute()
        {
            for (int i = 0; i < _numberOfReels; i++)
            {
                ITileView[] tiles = _reelTilesProvider.GetTilesOnReel(i).ToArray();
                foreach (var tile in tiles)
                {
                    // Tiles without an animator are skipped rather than failing the task.
                    if (tile.TileAnimator != null)
                    {
                        tile.TileAnimator.Animator.SetFloat(INTENSITY_PARAMETER, _intensity);
                    }
                }
            }
            // Completing synchronously means the sequence moves on without waiting for the
            // animators to change.
            Complete();
        }
    }
}
