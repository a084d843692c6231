/*
 * Holds a sequence until the bonus game presentation model raises the start or complete event
 * chosen by the Event parameter. Execute subscribes, and the handler unsubscribes before
 * completing, so each run finishes on one event.
 */
using Raltero.Slots.GameStates.SerializableConfig;
using Raltero.Slots.Sequences;

namespace JackpotBoogie
{
    [SPKTask("WaitForBonusGameEventTask")]
    [SPKParameter("Event", typeof(BonusGamePhase), Index = 0)]
    public class WaitForBonusGameEventTask : AbstractTask
    {
        private IBonusGamePM _bonusGamePM;
        private BonusGamePhase _phase;

        public WaitForBonusGameEventTask(BonusGamePhase phase, IBonusGamePM bonusGamePM)
        {
            _phase = phase;
            _bonusGamePM = bonusGamePM;
        }

        public override void Execute()
        {
            // A phase other than START or COMPLETE subscribes to nothing, leaving the task
            // unfinished.
            switch (_phase)
            {
                case BonusGamePhase.START:
                    _bonusGamePM.OnStartBonusGame += OnBonusGameEvent;
                    break;
                case BonusGamePhase.COMPLETE:
                    _bonusGamePM.OnCompleteBonusGame += OnBonusGameEvent;
                    break;
            }
        }

        private void OnBonusGameEvent()
        {
            // Removing the handler first keeps a later event from completing the task a second
            // time.
            switch (_phase)
            {
                case BonusGamePhase.START:
                    _bonusGamePM.OnStartBonusGame -= OnBonusGameEvent;
                    break;
                case BonusGamePhase.COMPLETE:
                    _bonusGamePM.OnCompleteBonusGame -= OnBonusGameEvent;
                    break;
            }

            Complete();
        }
    }
}
