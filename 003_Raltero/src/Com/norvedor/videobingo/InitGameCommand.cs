using Zenject;

namespace com.norvedor.videobingo
{
    /// <summary>
    /// First entry into the main game: asks the server for the session state, which sets the
    /// token balance and the first-time flag and hides the loading screen.
    /// </summary>
    public class InitGameCommand : VBCommand
    {
        [Inject] public UpdateSessionState updateSessionState { get; set; }
        [Inject] public UpdateMetaGameSessionState updateMetaGameSessionState { get; set; }

        public override void Execute()
        {
            base.Execute();
            VBLog.LeaveBreadcrumb("[InitGameCommand]: UpdateSessionState");
            updateSessionState.Dispatch();
            updateMetaGameSessionState.Dispatch();
        }
    }
}
