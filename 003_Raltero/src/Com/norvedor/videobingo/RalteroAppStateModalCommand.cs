using Zenject;

namespace com.norvedor.videobingo
{
    /// <summary>
    /// The container went modal (its own popup or store is over the game): pauses the game for the
    /// CONTAINER reason.
    /// </summary>
    public class RalteroAppStateModalCommand : VBCommand
    {
        [Inject]
        public PauseGameSignal pauseGameSignal { get; set; }

        public override void Execute()
        {
            base.Execute();
            VBLog.LeaveBreadcrumb("RalteroAppStateModalCommand");
            pauseGameSignal.Dispatch(ENUM_PAUSE_TYPE.CONTAINER);
        }
    }
}
