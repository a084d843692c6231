/*
 * Unmutes the background music source and completes at once, undoing the pause task; injection
 * through Initialize must happen before Execute.
 */
namespace Raltero.Slots.Audio.Tasks
{
    using Raltero.Slots.GameStates.SerializableConfig;
    using Raltero.Slots.Sequences;
    using Zenject;

    [SPKTask("ResumeBackgroundMusic")]
    public class ResumeBackgroundMusicTask : AbstractTask
    {
        private IAudioSources audioSources;
        
        public override void Execute()
        {
            audioSources.Music.mute = false; 
            Complete();
        }

        [Inject]
        public void Initialize(IAudioSources audioSources)
        {
            this.audioSources = audioSources;
        }
    }
}
