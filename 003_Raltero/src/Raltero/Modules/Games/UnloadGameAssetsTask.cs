/*
 * Unloads the active game's asset bundle and completes in the same call. The bundle id is the
 * lowercased GameId plus the subclass suffix, which matches the id the load task uses.
 */
using Frame.AssetLoading;
using Frame.Logger;
using Frame.Orchestration;

namespace Raltero.Modules.Games
{
    public abstract class UnloadGameAssetsBaseTask : TimedAbstractTask
    {
        readonly IGameActivationModel _gameActivationModel;
        readonly IAssetLoadingService _assetsService;

        protected abstract string GetBundleSuffix();

        public UnloadGameAssetsBaseTask(IGameActivationModel gameActivationModel, IAssetLoadingService assetsService)
        {
            _gameActivationModel = gameActivationModel;
            _assetsService = assetsService;
        }
        
        public override void Execute()
        {
            base.Execute();
            RalteroLog.LeaveBreadcrumbTrail(_gameActivationModel.GameId.ToLower() + GetBundleSuffix());

            _assetsService.UnloadBundle(_gameActivationModel.GameId.ToLower() + GetBundleSuffix());

            // UnloadBundle is called without a callback, so the task completes as soon as the
            // unload request is made.
            Complete();
        }
    }
    
    public class UnloadGameAssetsTask : UnloadGameAssetsBaseTask
    {
        public UnloadGameAssetsTask(IGameActivationModel gameActivationModel, IAssetLoadingService assetsService) : 
            base(gameActivationModel, assetsService)
        {
        }

        /// <summary>
        /// Returns the same suffix as LoadGameAssetsTask, so this task unloads the bundle that task
        /// loaded.
        /// </summary>
        protected override string GetBundleSuffix()
        {
            return GameBundleFileSuffix.Game;
        }
    }
}
