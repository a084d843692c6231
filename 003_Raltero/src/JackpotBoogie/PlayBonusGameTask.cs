/*
 * Starts the bonus game through the injected IBonusGameExecutor and completes at once, so the
 * sequence moves on without waiting for the game to end.
 */
using Raltero.Slots.GameStates.SerializableConfig;
using Raltero.Slots.Sequences;
using Zenject;

namespace JackpotBoogie
{
    [SPKTask("PlayBonusGame")]
    public class PlayBonusGameTask : AbstractTask
    {
        private IBonusGameExecutor _bonusGameExecutor;

        [Inject]
        private void Init(IBonusGameExecutor bonusGameExecutor)
        {
            _bonusGameExecutor = bonusGameExecutor;
        }

        public override void Execute()
        {
            _bonusGameExecutor.StartBonusGame();

            Complete();
        }
    }
}
