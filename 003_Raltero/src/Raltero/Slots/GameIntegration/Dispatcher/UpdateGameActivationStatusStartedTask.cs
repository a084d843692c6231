/*
 * Sequence task registered as DispatchGameStatusStartedMessage that reports
 * GameActivationState.Started to the activation service through the base task, then completes.
 */
using Raltero.Modules.Games;
using Raltero.Slots.GameIntegration.Dispatcher;

namespace Raltero.Slots.GameIntegration.Dispatcher
{
    [Raltero.Slots.GameStates.SerializableConfig.SPKTask("DispatchGameStatusStartedMessage")]
    public class UpdateGameActivationStatusStartedTask : UpdateGameActivationStatusTask
    {
        public UpdateGameActivationStatusStartedTask(IGameActivationService service) : base (GameActivationState.Started, service)
        {}
    }
}
