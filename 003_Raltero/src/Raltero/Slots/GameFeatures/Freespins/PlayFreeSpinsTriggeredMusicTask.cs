/*
 * Sequence task that stops the music source, plays the configured free spins triggered clip once
 * on that source, and completes at once without waiting for the clip to finish.
 */
using Raltero.Slots.Audio;
using Raltero.Slots.GameStates.SerializableConfig;
using Raltero.Slots.Sequences;
using Zenject;

namespace Raltero.Slots.GameFeatures.Freespins
{
    [SPKTask("PlayFreeSpinsTriggeredMusicTask")]
    public class PlayFreeSpinsTriggeredMusicTask : AbstractTask
    {
        private FreeSpinsTransitionsConfigVO _freeSpinsTransitionsConfigVO;
        private IAudioSources _audioSources;

        [Inject]
        public void Init(FreeSpinsTransitionsConfigVO freeSpinsTransitionsConfigVO, IAudioSources audioSources)
        {
            _freeSpinsTransitionsConfigVO = freeSpinsTransitionsConfigVO;
            _audioSources = audioSources;
        }

        public override void Execute()
        {
            // Stopping first keeps the previous music from continuing under the trigger clip.
            _audioSources.Music.Stop();
            _audioSources.Music.PlayOneShot(_freeSpinsTransitionsConfigVO.freeSpinsTriggeredMusic);

            Complete();
        }
    }
}
