using Zenject;

namespace com.norvedor.videobingo
{
    /// <summary>
    /// After each called ball the missed-daub count of every card is worked out again, since the
    /// new ball may sit on a card not yet daubed.
    /// </summary>
    public class OnBallCalledCommand : VBCommand
    {
        [Inject] public int numOfBallsCalled { get; set; }
        [Inject] public UpdateMissedDaubCount updateMissedDaubCount { get; set; }

        public override void Execute()
        {
            base.Execute();
            VBLog.LeaveBreadcrumb("[OnBallCalledCommand]: balls called " + numOfBallsCalled);
            updateMissedDaubCount.Dispatch();
        }
    }
}
