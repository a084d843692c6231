/*
 * Sequence task registered as DispatchGameStatusStartingMessage; it reports
 * GameActivationState.Instatiated, not a Starting value, through the shared base task.
 */
using Raltero.Modules.Games;
using Raltero.Slots.GameIntegration.Dispatcher;

namespace Raltero.Slots.GameIntegration.Dispatcher
{
    [Raltero.Slots.GameStates.SerializableConfig.SPKTask("DispatchGameStatusStartingMessage")]
    public class UpdateGameActivationStatusStartingTask : UpdateGameActivationStatusTask
    {
        public UpdateGameActivationStatusStartingTask(IGameActivationService service) : base(GameActivationState.Instatiated, service)
        {}

    }
}
