/*
 * Sequence task that sets up the mystery tile decorator for one game mode, then completes at once.
 * Both values come from its two indexed task parameters.
 */
using System;
using Raltero.Slots.GameFeatures.Mystery.Decorator;
using Raltero.Slots.GameStates;
using Raltero.Slots.GameStates.SerializableConfig;
using Raltero.Slots.Sequences;
using UnityEngine;

namespace Raltero.Slots.GameFeatures.Mystery.Tasks
{
    [SPKTask("InitMysteryTileDecorator")]
    [SPKParameter("subscribe", typeof(bool), Index = 0)]
    [SPKParameter("game mode", typeof(GameModeEnum), Index = 1)]
    public class InitMysteryTileDecoratorTask : AbstractTask
    {
        public InitMysteryTileDecoratorTask(
            bool subscribe,
            GameModeEnum gameMode,
            IMysteryTileDecorator mysteryTileDecorator)
        {
            _gameMode = gameMode;
            _subscribe = subscribe;
            _mysteryTileDecorator = mysteryTileDecorator;
        }

        public override void Execute()
        {
            // The game mode is set before the tile-created subscription changes, so any tile event
            // the decorator handles afterwards sees the new mode.
            _mysteryTileDecorator.SetGameMode(_gameMode);
            _mysteryTileDecorator.SubscribeToOnTileCreatedEvent(_subscribe);
            
            // Completes synchronously, because both decorator calls return without a callback.
            Complete();
        }

        private readonly bool _subscribe;
        private readonly GameModeEnum _gameMode;
        private readonly IMysteryTileDecorator _mysteryTileDecorator;
    }
}
