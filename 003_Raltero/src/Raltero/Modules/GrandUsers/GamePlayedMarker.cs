/*
 * Marks the current machine as played on the injected user whenever the game activation model
 * reports the Started or Instatiated state. It subscribes in Init and unsubscribes in OnDestroy.
 * The machine comes from the configuration helper's callback, and its sku goes to
 * MarkMachinePlayed.
 */
using Frame.Purchases;
using Raltero.Modules.Games;
using Raltero.Modules.Rewards;
using UnityEngine;
using Zenject;

namespace Raltero.Modules.GrandUsers
{
    public class GamePlayedMarker : MonoBehaviour
    {
        private IGameActivationModel _gameModel;
        private GameConfigurationHelper _gameConfigHelper;
        private IGrandUser _user;

        [Inject]
        private void Init(GameConfigurationHelper gameConfigHelper, IGameActivationModel gameModel, IGrandUser user)
        {
            _gameConfigHelper = gameConfigHelper;
            _gameModel = gameModel;
            _user = user;

            _gameModel.StateChanged += OnGameStateChanged;
        }

        private void OnGameStateChanged(GameActivationState state)
        {
            // If both states arrive for the same machine, the second mark does nothing because
            // MarkMachinePlayed returns early for a sku it already lists.
            if (state == GameActivationState.Started || state == GameActivationState.Instatiated)
            {
                _gameConfigHelper.GetCurrentMachineConfig(machine => { _user.MarkMachinePlayed(machine.Sku); }, false);
            }
        }

        private void OnDestroy()
        {
            _gameModel.StateChanged -= OnGameStateChanged;
        }
    }
}
