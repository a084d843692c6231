/*
 * Sequence task that gathers every visible stopped tile showing a given symbol and hands them to
 * the tiles move controller, finishing when the controller's move-and-stay animation calls back.
 * The symbol ID and both durations come from the task's three configured parameters, in index
 * order.
 */
using Raltero.Slots.GameStates.SerializableConfig;
using Raltero.Slots.Reels.Models;
using Raltero.Slots.Sequences;
using Raltero.Slots.Tiles;
using System.Collections.Generic;

namespace Diamond.Tasks
{
    [SPKTask("DiamondRoyale.MoveAllTilesWithID")]
    [SPKParameter("Symbol ID", typeof(string), Index = 0)]
    [SPKParameter("Move Duration", typeof(float), Index = 1)]
    [SPKParameter("Stay Duration", typeof(float), Index = 2)]
    public class MoveAllTilesWithIDTask : AbstractTask
    {
        private IVisibleStoppedTilesModel visibleStoppedTilesModel;
        private TilesMoveController tilesMoveController;

        private string symbolID;
        private float moveDuration;
        private float stayDuration;

        public MoveAllTilesWithIDTask(IVisibleStoppedTilesModel visibleStoppedTilesModel, TilesMoveController tilesMoveController, string symbolID, float moveDuration, float stayDuration)
        {
            this.visibleStoppedTilesModel = visibleStoppedTilesModel;
            this.tilesMoveController = tilesMoveController;
            this.symbolID = symbolID;
            this.moveDuration = moveDuration;
            this.stayDuration = stayDuration;
        }

        public override void Execute()
        {
            List<ITileView> requiredTiles = visibleStoppedTilesModel.GetTilesWithSymbolID(symbolID);

            // With no matching tiles the task completes at once instead of starting a move,
            // because the controller's animation reads the first moving tile and needs at least
            // one.
            if (requiredTiles.Count > 0)
            {
                tilesMoveController.MoveTiles(
                    requiredTiles,
                    Complete,
                    moveDuration,
                    stayDuration);
            }
            else
            {
                Complete();
            }
        }
    }
}
