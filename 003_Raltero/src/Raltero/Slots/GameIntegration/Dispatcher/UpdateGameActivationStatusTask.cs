/*
 * Base sequence task that pushes one fixed activation state, chosen at construction, to the game
 * activation service and completes synchronously inside Execute.
 */
using Raltero.Modules.Games;
using Raltero.Slots.Sequences;
using Raltero.Slots.Sequences.GameOutcome;
using UnityEngine;

namespace Raltero.Slots.GameIntegration.Dispatcher
{
    public class UpdateGameActivationStatusTask : AbstractTask
    {
        GameActivationState _state;
        IGameActivationService _service;

        public UpdateGameActivationStatusTask(GameActivationState state, IGameActivationService service) 
        {
            _state = state;
            _service = service;
        }

        public override void Execute()
        {
            _service.UpdateGameActivateState(_state);
            // Complete is called only after the service call has returned.
            this.Complete();
        }
    }
}
