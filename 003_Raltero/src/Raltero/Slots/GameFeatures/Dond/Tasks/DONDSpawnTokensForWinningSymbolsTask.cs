/*
 * Sequence task that flies token effects from each winning tile to the win box. It looks up the
 * views for the winning coordinates and collects each view's global position as a spawn point. It
 * then asks FlyingTokenController to send the configured number of tokens over the given duration.
 * Complete is passed as the controller's callback, so the task finishes when the controller
 * reports back; with no winning tiles, it completes immediately.
 */
using Raltero.Slots.GameFeatures.FlyingToken.Controllers;
using Raltero.Slots.GameStates.SerializableConfig;
using Raltero.Slots.Reels.Models;
using Raltero.Slots.Reels.Presenters;
using Raltero.Slots.Sequences;
using Raltero.Slots.Services.Providers;
using Raltero.Slots.Tiles;
using Raltero.Slots.WinPresentation;
using System.Collections.Generic;
using UnityEngine;

namespace RALTERO.Slots.GameFeatures.Dond.Tasks
{

    /// <summary>
    /// Spawn token VFXs from all winning symbols.
    /// </summary>

    [SPKTask("DONDSpawnTokensForWinningSymbols")]
    [SPKParameter("Duration", typeof(float), Index = 0)]
    [SPKParameter("Number Of Tokens", typeof(int), Index = 1)]
    public class DONDSpawnTokensForWinningSymbolsTask : AbstractTask
    {
        private readonly WinDataProvider _winData;
        private readonly FlyingTokenController _tokenController;
        private readonly IVisibleStoppedTilesModel _tileModel;
        private readonly float _duration;
        private readonly int _numTokens;

        /// <summary>
        /// duration and numTokens map to SPKParameter indices 0 and 1; the other parameters are
        /// injected.
        /// </summary>
        public DONDSpawnTokensForWinningSymbolsTask(float duration, int numTokens, WinDataProvider winData, FlyingTokenController tokenController, IVisibleStoppedTilesModel tileModel)
        {
            _numTokens = numTokens;
            _duration = duration;
            _winData = winData;
            _tokenController = tokenController;
            _tileModel = tileModel;
        }

        public override void Execute()
        {
            List<ITileView> tiles = _tileModel.GetTilesForCoords(_winData.GetWinningCoordinates());

            if (tiles.Count > 0)
            {
                List<Vector2> spawnPointsPos = new List<Vector2>();
                foreach (ITileView tileView in tiles)
                {
                    spawnPointsPos.Add(tileView.GlobalPosition);
                }

                FlyingTokenController.Destination destination = FlyingTokenController.Destination.WinBox;
                // The token count is cast to uint, so it must be non-negative; for example, -1
                // would become 4294967295. Complete runs only when the controller invokes its
                // callback.
                _tokenController.SpawnTokensFrom(spawnPointsPos, _duration, (uint)_numTokens, destination, Complete);
            }

            else
            {
                // No winning tiles means nothing to spawn, so the task finishes at once.
                Complete();
            }
        }
    }
}
