/*
 * Loads and unloads nothing itself; it defines timed tasks that load an asset bundle named after
 * the active game. The base task builds the bundle id from the lowercased GameId plus a suffix
 * from the subclass. It completes on the load callback and logs the elapsed time. The concrete
 * game task pauses background downloads for the duration of the load and restarts them whenever
 * the task completes, including on Abort.
 */
using Frame.AssetLoading;
using Frame.Logger;
using Frame.Orchestration;
using Frame.ScreenManagement;
using Raltero.Services.BackgroundDownloadService;
using UnityEngine;

namespace Raltero.Modules.Games
{
    public abstract class LoadGameAssetsBaseTask : TimedAbstractTask
    {
        readonly IGameActivationModel _gameActivationModel;
        readonly IAssetLoadingService _assetsService;
        /// <summary>
        /// Kept so that Complete can name the bundle in its log message.
        /// </summary>
        string _lastBundleId;

        protected abstract string GetBundleSuffix();

        protected abstract void OnError(string error);

        public LoadGameAssetsBaseTask(IGameActivationModel gameActivationModel, IAssetLoadingService assetsService)
        {
            _gameActivationModel = gameActivationModel;
            _assetsService = assetsService;
        }

        public override void Execute()
        {
            base.Execute();
            // The id is lowercased. For example, GameId "Reels" becomes "reels" followed by the
            // suffix.
            _lastBundleId = _gameActivationModel.GameId.ToLower() + GetBundleSuffix();
            _assetsService.LoadBundle(_lastBundleId, Complete, OnError);
        }

        /// <summary>
        /// The base completion runs first, and only then is the load time logged.
        /// </summary>
        protected override void Complete()
        {
            base.Complete();
            RalteroLog.LogDebug("Bundle " + _lastBundleId + " loaded in " + LastExecutionMiliseconds + " ms");
        }
    }
    
    public partial class LoadGameAssetsTask : LoadGameAssetsBaseTask, IAbortable
    {
        private readonly IPopupService _popupService;
        private readonly IAbortable _abortOnFailure;
        private readonly IBackgroundDownloadService _backgroundDownloadService;

        public LoadGameAssetsTask(
            IGameActivationModel gameActivationModel, 
            IAssetLoadingService assetsService, 
            IPopupService popupService, 
            IAbortable abortOnFailure,
            IBackgroundDownloadService backgroundDownload) 
            : base(gameActivationModel, assetsService)
        {
            _popupService = popupService;
            _abortOnFailure = abortOnFailure;
            _backgroundDownloadService = backgroundDownload;
        }

        protected override string GetBundleSuffix()
        {
            return GameBundleFileSuffix.Game;
        }

        public override void Execute()
        {
            // Background downloads are stopped before the load begins, so they do not run
            // alongside the game bundle download.
            _backgroundDownloadService.Stop();
            base.Execute();
        }

        protected override void Complete()
        {
            // Downloads restart before base completion, so they are running again whether the task
            // finished normally or through Abort.
            _backgroundDownloadService.Restart();
            base.Complete();
        }

        /// <summary>
        /// Abort goes through the overridden Complete, which also restarts the background
        /// downloads.
        /// </summary>
        public void Abort()
        {
            Complete();
        }
    }

    /// <summary>
    /// The error text is wrapped in a fixed message. For example, "timeout" becomes "Load Game
    /// Assets failed. Error: timeout".
    /// </summary>
    public class LoadGameAssetsTaskException : System.Exception
    {
        public LoadGameAssetsTaskException(string error) : 
            base(System.String.Format("Load Game Assets failed. Error: {0}", error))
        {
        }
    }
}
