/*
 * Sequence task that subscribes to game event signals when it executes and completes when a
 * message with a matching ID arrives.
 */
using System;
using Raltero.Slots.GameStates.SerializableConfig;
using Raltero.Slots.Sequences;
using Zenject;

namespace Raltero.Slots.GameEvents
{
    [SPKTask("WaitForGameEvent", Description = "Waits for game event with specified ID to happen")]
    [SPKParameter("Game event", typeof(string), Index = 0)]
    public class WaitForGameEventTask : AbstractTask
    {
        private string eventID;
        SignalBus _signalBus;
        
        public WaitForGameEventTask(string eventID, SignalBus signalBus)
        {
            this.eventID = eventID;
            _signalBus = signalBus;
        }

        public override void Execute()
        {
            _signalBus.Subscribe<GameEventMessage>(OnGameEvent);
        }

        /// <summary>
        /// Messages with other IDs are ignored and the subscription stays. On a match it
        /// unsubscribes before completing, so a later event with the same ID cannot complete it
        /// again.
        /// </summary>
        private void OnGameEvent(GameEventMessage gameEventMessage)
        {
            if(eventID==gameEventMessage.ID)
            {
                _signalBus.Unsubscribe<GameEventMessage>(OnGameEvent);
                Complete();
            }
        }
    }
}
