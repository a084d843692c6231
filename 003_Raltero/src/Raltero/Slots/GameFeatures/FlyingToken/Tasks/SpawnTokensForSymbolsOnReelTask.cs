/*
 * Sequence task that finds the visible stopped tiles showing a symbol ID and sends tokens from
 * each tile's global position to the chosen destination over the spawn duration. It completes only
 * when every token has arrived, or at once when no tile shows the symbol. The four declared
 * parameters map in order to the first four constructor arguments.
 */
using Raltero.Slots.GameFeatures.FlyingToken.Controllers;
using Raltero.Slots.GameStates.SerializableConfig;
using System.Linq;
using Raltero.Slots.Reels.Models;
using Raltero.Slots.Sequences;
using Raltero.Slots.Tiles;
using UnityEngine;

namespace Raltero.Slots.GameFeatures.FlyingToken.Tasks
{
    [SPKTask("SpawnTokensForSymbolsOnReel")]
    [SPKParameter("Symbol ID", typeof(string), Index = 0)]
    [SPKParameter("Spawn duration", typeof(float), Index = 1)]
    [SPKParameter("Num tokens to spawn", typeof(int), Index = 2)]
    [SPKParameter("Token destination", typeof(FlyingTokenController.Destination), Index = 3)]
    public class SpawnTokensForSymbolsOnReelTask : AbstractTask
    {
        private readonly string _symbol;
        private readonly float _duration;
        private readonly uint _numCoinsPerSymbol;
        private FlyingTokenController.Destination _destination;
        
        private readonly IVisibleStoppedTilesModel _visibleStoppedTiles;
        private readonly FlyingTokenController _flyingTokenController;

        public SpawnTokensForSymbolsOnReelTask(string symbol, float duration, int numCoinsPerSymbol, FlyingTokenController.Destination destination,
            FlyingTokenController flyingTokenController, IVisibleStoppedTilesModel visibleStoppedTiles)
        {
            _symbol = symbol;
            _duration = duration;
            _destination = destination;
            // FlyingTokenController raises a value of 0 to 1, so at least one batch is spawned.
            _numCoinsPerSymbol = (uint)numCoinsPerSymbol;
            _visibleStoppedTiles = visibleStoppedTiles;
            _flyingTokenController = flyingTokenController;
        }

        public override void Execute()
        {
            var tiles = _visibleStoppedTiles.GetTilesWithSymbolID(_symbol);

            // Skipping the controller when no tiles match avoids waiting out the whole spawn
            // duration with nothing to show.
            if (tiles.Count > 0)
            {
                var positions = tiles.Select(x => x.GlobalPosition).ToList();

                // Complete is handed over as the callback, so the task ends only after the
                // controller has seen every flight finish.
                _flyingTokenController.SpawnTokensFrom(positions, _duration, _numCoinsPerSymbol, _destination, Complete);
            }
            else
            {
                Complete();
            }
        }
    }
}
