namespace Raltero.Modules.Games
{
    public partial class LoadGameAssetsTask
    {
        /// <summary>
        /// The bundle failed to load: the player is told, and on closing the dialog the dependent
        /// task is aborted and this one completes.
        /// </summary>
        protected override void OnError(string error)
        {
            Frame.Logger.RalteroLog.LogError(new LoadGameAssetsTaskException(error).Message);
            _popupService.ShowMessageDialog("Oops", "We couldn't load the game, please try again.", "OK", () =>
            {
                _abortOnFailure.Abort();
                Complete();
            });
        }
    }
}
