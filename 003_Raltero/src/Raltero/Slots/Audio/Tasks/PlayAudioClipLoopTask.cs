/*
 * Asks the animation-driven audio controller to start the looping clip configured under the given
 * ID, then completes at once without waiting for or tracking the loop.
 */
namespace Raltero.Slots.Audio.Tasks
{
    using GameStates.SerializableConfig;
    using Raltero.Slots.Sequences;

    [SPKTask("PlayAudioClipLoop", Description = "Start playing audio clip, the audio clip must be configured")]
    [SPKParameter("Audio ID", typeof(string), Index=0)]
    public class PlayAudioClipLoopTask : AbstractTask
    {
        private string audioID;
        private IAnimationDrivenAudioPlayerController audioController;

		public PlayAudioClipLoopTask(string audioID, IAnimationDrivenAudioPlayerController audioController)
		{
		    this.audioID = audioID;
		    this.audioController = audioController;
		}
        
    	public override void Execute()
        {
    		audioController.PlayIndependentAudioClipLoop(audioID);
    		Complete();
    	}
    }
}
