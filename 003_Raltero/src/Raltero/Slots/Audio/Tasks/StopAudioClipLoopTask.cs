/*
 * Sequence task that stops an independently looping audio clip, selected by its configured ID,
 * through the audio controller.
 */
using Raltero.Slots.GameStates.SerializableConfig;
using Raltero.Slots.Sequences;

namespace Raltero.Slots.Audio.Tasks
{
    [SPKTask("StopAudioClipLoop", Description = "Stop playing audio clip")]
    [SPKParameter("Audio ID", typeof(string), Index = 0)]
    public class StopAudioClipLoopTask : AbstractTask
    {
        private string audioID;
        private IAnimationDrivenAudioPlayerController audioController;

        public StopAudioClipLoopTask(string audioID, IAnimationDrivenAudioPlayerController audioController)
        {
            this.audioID = audioID;
            this.audioController = audioController;
        }

        public override void Execute()
        {
            // The task completes right after the stop request, so the sequence moves on without
            // waiting for the audio to finish.
            audioController.StopIndependentAudioClipLoop(audioID);
            Complete();
        }
    }
}
