using Zenject;

namespace com.norvedor.videobingo
{
    /// <summary>
    /// The container is active again: clears the CONTAINER pause reason set by
    /// RalteroAppStateModalCommand.
    /// </summary>
    public class RalteroAppStateActiveCommand : VBCommand
    {
        [Inject]
        public ResumeGameSignal resumeGameSignal { get; set; }

        public override void Execute()
        {
            base.Execute();
            VBLog.LeaveBreadcrumb("RalteroAppStateActiveCommand");
            resumeGameSignal.Dispatch(ENUM_PAUSE_TYPE.CONTAINER);
        }
    }
}
