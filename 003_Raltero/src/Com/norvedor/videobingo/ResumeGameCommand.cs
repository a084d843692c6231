/*
 * Clears one pause reason from the game's pause flags and resumes the views only when no reason
 * remains.
 */
using Zenject;

namespace com.norvedor.videobingo
{
    public class ResumeGameCommand : VBCommand 
    {
        [Inject]
        public ENUM_PAUSE_TYPE pauseType { get; set; }

        [Inject]
        public GameModel gameModel { get; set; }

        [Inject]
        public ResumeViewSignal ResumeViewSignal { get; set; }

        public override void Execute()
        {
            base.Execute();
        
            VBLog.LeaveBreadcrumb("ResumeGameCommand: " + pauseType);
            
            gameModel.pauseFlags.UnsetBit(pauseType);

            // With two pause types set, resuming one leaves the value nonzero, so the views stay
            // paused until the last one is cleared.
            if (gameModel.pauseFlags.value == 0)
            {
                ResumeViewSignal.Dispatch();
            }

            Release();
        }
    }
}
