/*
 * Fires one animator trigger on every tile that lies on a winning payline, then completes
 * immediately. For each win line it looks up the payline's row per reel and builds (reel, row)
 * coordinates for all reels. It joins these across lines and asks the stopped-tiles model for the
 * matching tile views. It uses the whole payline, not the win's own coordinates, so tiles outside
 * the winning run are triggered too. When lines share tiles, the coordinate list holds the same
 * coordinate more than once.
 */
using System.Linq;
using System.Collections.Generic;
using Raltero.Slots.GameStates.SerializableConfig;
using Raltero.Slots.Reels.Models;
using Raltero.Slots.Sequences;
using Raltero.Slots.Services.Providers;
using Raltero.Slots.Services.SpinService.Data;
using Raltero.Slots.Tiles;
using Raltero.Slots.Wof10x.Paylines;
using UnityEngine;

namespace Raltero.Slots.Wof10x.Features.WinLines.Task
{
    [SPKTask("Wof10xAnimateAllWinningSymbolsWithTrigger")]
    [SPKParameter("Trigger", typeof(string), Index = 0)]
    public class Wof2x4xAnimateAllWinningSymbolsWithTriggerTask : AbstractTask
    {
        private readonly IVisibleStoppedTilesModel _visibleStoppedTilesModel;
        private readonly IWinDataProvider _winDataProvider;
        private readonly Wof2x4xIPaylineMapExecutor _paylineMapExecutor;

        private string _trigger;
        private List<ITileView> _tiles;
        private List<Vector2> _tileCoords;

        public Wof2x4xAnimateAllWinningSymbolsWithTriggerTask(string trigger,
                                                        IVisibleStoppedTilesModel visibleStoppedTilesModel,
                                                        IWinDataProvider winDataProvider,
                                                        Wof2x4xIPaylineMapExecutor paylineMapExecutor)
        {
            _trigger = trigger;
            _visibleStoppedTilesModel = visibleStoppedTilesModel;
            _winDataProvider = winDataProvider;
            _paylineMapExecutor = paylineMapExecutor;
        }
        
        public override void Execute()
        {
            _tileCoords = new List<Vector2>(); 
            foreach(WinLineVO winLine in _winDataProvider.GetWinLines())
            {
                _tileCoords.AddRange(GetPaylineCoordinates(winLine));
            }    
            _tiles = _visibleStoppedTilesModel.GetTilesForCoords(_tileCoords.ToArray());
            
            foreach (ITileView tile in _tiles) 
            {
                // SetTrigger only sets the animator parameter; the task does not wait for any
                // animation.
                tile.TileAnimator.Animator.SetTrigger(_trigger);
            }
            
            Complete();
        }
        
        /// <summary>
        /// Reels past the payline array's length keep the default (0, 0). Example: rows [2, 2] with
        /// 3 reels give (0,2), (1,2), (0,0).
        /// </summary>
        private List<Vector2> GetPaylineCoordinates(WinLineVO winLine)
        {
            int[] paylineCoords = _paylineMapExecutor.GetPaylineCoords(winLine.PaylineID);
            Vector2[] coords = new Vector2[_visibleStoppedTilesModel.GetNumReels()];

            for (int x = 0; x < _visibleStoppedTilesModel.GetNumReels(); x++)
            {
                if (paylineCoords.Length > x)
                {
                    coords[x] = new Vector2(x, paylineCoords[x]);
                }
            }

            return coords.ToList();
        }
    }
}
