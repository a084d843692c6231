/*
 * Orchestration step that instantiates the active game's prefab under the current screen. It then
 * hands the prefab to the camera setup and the activation service before completing. Abort
 * completes the task at once. The aborted flag makes any instance that arrives later get destroyed
 * instead.
 */
using Frame.AssetLoading;
using Frame.Logger;
using Frame.Orchestration;
using Frame.ScreenManagement;
using UnityEngine;

namespace Raltero.Modules.Games
{
    public class InstantiateGameTask : TimedAbstractTask,
        IAbortable
    {
        readonly IGameActivationModel _gameActivationModel;
        readonly IGameActivationService _gameActivationService;
        readonly IAssetLoadingService _assetsService;
        readonly IScreenModel _screenModel;
        readonly IScreenManager _screenManager;

        bool aborted;

        public InstantiateGameTask(IGameActivationModel gameActivationModel, IGameActivationService gameActivationService, IAssetLoadingService assetsService, IScreenModel screenModel, IScreenManager screenManager)
        {
            this._gameActivationModel = gameActivationModel;
            this._gameActivationService = gameActivationService;
            this._assetsService = assetsService;
            this._screenModel = screenModel;
            this._screenManager = screenManager;
        }

        public override void Execute()
        {
            base.Execute();

            // The key is GameId followed by the game bundle suffix, used as given without
            // lowercasing.
            var bundleKeyName = _gameActivationModel.GameId + GameBundleFileSuffix.Game;

            RalteroLog.LeaveBreadcrumbTrail(bundleKeyName);

            // Cleared on each Execute, so a task instance that was aborted earlier can run again.
            aborted = false;
            _assetsService.InstantiatePrefab(bundleKeyName,
                _screenModel.CurrentScreenTransform,
                OnGameInstantiated
            );
        }

        void OnGameInstantiated(GameObject gameInstance)
        {
            // After an abort the task has already completed, so a late instance is destroyed
            // instead of being registered or completed a second time.
            if (!aborted)
            {
                // The world camera is assigned before registration, so the instance is already set
                // up when the activation service receives it.
                _screenManager.AssignWorldCamera(gameInstance, false);
                _gameActivationService.RegisterGameInstance(gameInstance);
                
                Complete();
            }
            else if (gameInstance != null)
            {
                GameObject.Destroy(gameInstance);
            }
        }
        
        public void Abort()
        {
            // The flag is set before Complete, so the pending instantiate callback sees it and
            // destroys its result.
            aborted = true;
            Complete();
        }
    }
}
