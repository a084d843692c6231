/*
 * Sets one animator trigger on every visible stopped tile that lies on a winning payline. For each
 * win line, the payline map yields one row per reel. These rows become (reel, row) coordinates,
 * and the coordinates from all lines are joined into one list. The matching tiles are then fetched
 * and triggered. The task completes in the same Execute call.
 */
using System.Collections.Generic;
using System.Linq;
using Raltero.Slots.GameStates.SerializableConfig;
using Raltero.Slots.Reels.Models;
using Raltero.Slots.Sequences.Conditions;
using Raltero.Slots.Services.Providers;
using Raltero.Slots.Tiles;
using Raltero.Slots.WofClassic.Paylines;
using UnityEngine;

namespace Raltero.Slots.WofClassic.Features.WinLines.Task
{

    [SPKTask("AnimateAllWinningSymbolsWithTrigger")]
    [SPKParameter("Trigger", typeof(string), Index = 0)]
    public class AnimateAllWinningSymbolsWithTriggerTask : Sequences.AbstractTask
    {
        private readonly IVisibleStoppedTilesModel _visibleStoppedTilesModel;
        private readonly IWinDataProvider _winDataProvider;
        private readonly IPaylineMapExecutor _paylineMapExecutor;
        private string _trigger;
        private List<ITileView> _tiles;
        private List<Vector2> _tileCoords;

        public AnimateAllWinningSymbolsWithTriggerTask(string trigger,
            IVisibleStoppedTilesModel visibleStoppedTilesModel,
            IWinDataProvider winDataProvider,
            IPaylineMapExecutor paylineMapExecutor)
        {
            _trigger = trigger;
            _visibleStoppedTilesModel = visibleStoppedTilesModel;
            _winDataProvider = winDataProvider;
            _paylineMapExecutor = paylineMapExecutor;
        }

        public override void Execute()
        {
            _tileCoords = new List<Vector2>();
            foreach (var winLine in _winDataProvider.GetWinLines())
            {
                // This list is not deduplicated, so a tile shared by two win lines is listed
                // twice.
                _tileCoords.AddRange(GetPaylineCoordinates(winLine));
            }
            
            _tiles = _visibleStoppedTilesModel.GetTilesForCoords(_tileCoords.ToArray());

            foreach (var tile in _tiles)
            {
                tile.TileAnimator.Animator.SetTrigger(_trigger);
            }

            Complete();
        }

        private List<Vector2> GetPaylineCoordinates(Raltero.Slots.Services.SpinService.Data.WinLineVO winLine)
        {
            int[] paylineIndexes = _paylineMapExecutor.GetPaylineCoords(winLine.PaylineID);
            
            // Holds one entry per reel. If the payline has fewer rows than there are reels, the
            // tail keeps the default (0,0). For example, 5 reels and a payline of [1,0,2] give
            // (0,1),(1,0),(2,2),(0,0),(0,0).
            Vector2[] array = new Vector2[_visibleStoppedTilesModel.GetNumReels()];
            for (int i = 0; i < _visibleStoppedTilesModel.GetNumReels(); i++)
            {
                if (paylineIndexes.Length > i)
                {
                    // x is the reel index and y is the payline's row on that reel.
                    array[i] = new Vector2(i, paylineIndexes[i]);
                }
            }


            return array.ToList();
        }
    }
}
