/*
 * Orchestration task that starts the music controller's fade-out and completes at once. StopMusic
 * only sets up the tween, so the task does not wait for the fade to end.
 */
using Frame.Orchestration;

namespace Raltero.Modules.Audio
{
    public class StopMusicTask : TimedAbstractTask
    {
        private readonly IMusicController _musicController;

        public StopMusicTask(IMusicController musicController)
        {
            _musicController = musicController;
        }
        
        public override void Execute()
        {
            base.Execute();
            
            _musicController.StopMusic();
            
            Complete();
        }
    }
}
