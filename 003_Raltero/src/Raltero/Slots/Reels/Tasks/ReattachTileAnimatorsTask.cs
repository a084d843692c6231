/*
 * Re-enables the tile animator of every visible stopped tile on every reel, then completes at
 * once. It takes the reel count and the per-reel tile lists from the visible stopped tiles model
 * and does nothing to the tiles beyond calling Enable.
 */
using Raltero.Slots.GameStates.SerializableConfig;
using Raltero.Slots.Reels.Models;
using Raltero.Slots.Sequences;

namespace Raltero.Slots.Reels.Tasks
{
    [SPKTask("ReattachTileAnimators",
        Description = "Use after re-enabling the reels if the tiles have not been re-instantiated")]
    public class ReattachTileAnimatorsTask : AbstractTask
    {
        private readonly IVisibleStoppedTilesModel _visibleStoppedTilesModel;

        public ReattachTileAnimatorsTask(IVisibleStoppedTilesModel visibleStoppedTilesModel)
        {
            _visibleStoppedTilesModel = visibleStoppedTilesModel;
        }

        public override void Execute()
        {
            for (int i = 0; i < _visibleStoppedTilesModel.GetNumReels(); i++)
            {
                var tiles = _visibleStoppedTilesModel.GetTilesOnReel(i);

                foreach (var tile in tiles)
                {
                    tile.TileAnimator.Enable();
                }
            }

            Complete();
        }
    }
}
