/*
 * Timed orchestration step that asks the game service provider to refresh its supported-games
 * list, and finishes when the provider calls back.
 */
using Frame.AssetLoading;
using Frame.Authentication;
using Frame.Logger;
using Frame.Networking;
using Frame.Orchestration;
using UnityEngine;

namespace Raltero.Modules.Games
{
    public class GetSupportedGamesTask : TimedAbstractTask
    {
        readonly IGameServiceProvider _gameServiceProvider;
        
        public GetSupportedGamesTask(IGameServiceProvider gameServiceProvider)
        {
            _gameServiceProvider = gameServiceProvider;
        }

        public override void Execute()
        {
            base.Execute();
            // Complete is passed as the callback, so the task stays running until the provider
            // reports the update is done.
            _gameServiceProvider.UpdateSupportedGames(Complete);
        }
    }
}
