/*
 * Fires one animation trigger on each tile currently visible on a single stopped reel, then
 * completes without waiting for the animations to end. The reel index and trigger are task
 * parameters. The trigger enum is turned into a string by GetEnumDescription once, at
 * construction, and that string is what every tile animator receives.
 */
using Raltero.Slots.Reels.Models;
using Raltero.Slots.Sequences;
using Raltero.Slots.Tiles;
using Raltero.Slots.Tiles.Factories;
using Raltero.Slots.Utils;
using System.Collections.Generic;
using Raltero.Slots.GameStates.SerializableConfig;

namespace Raltero.Slots.Wof3d.Features.Envelope.Tasks
{
    [SPKTask("Wof3dShowEnvelopeWildsInReel")]
    [SPKParameter("Reel index", typeof(int), Index = 0)]
    [SPKParameter("Reveal trigger", typeof(TileAnimation), Index = 1)]
    public class ShowEnvelopeWildsInReelTask : AbstractTask
    {
        private readonly int _reelIndex;
        private readonly string _revealTrigger;
        private readonly IVisibleStoppedTilesModel _visibleStoppedTilesModel;
        private List<ITileView> _tiles;

        public ShowEnvelopeWildsInReelTask(int reelIndex, TileAnimation revealTrigger,
            IVisibleStoppedTilesModel visibleStoppedTilesModel)
        {
            _reelIndex = reelIndex;
            _revealTrigger = revealTrigger.GetEnumDescription();
            _visibleStoppedTilesModel = visibleStoppedTilesModel;
        }

        public override void Execute()
        {
            // If the reel has no visible tiles, nothing animates and the task still completes.
            foreach (var tile in _visibleStoppedTilesModel.GetTilesOnReel(_reelIndex))
            {
                tile.TileAnimator.Animate(_revealTrigger);
            }

            Complete();
        }
    }
}
