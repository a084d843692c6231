using System;
using Raltero.Slots.Audio;
using Raltero.Slots.GameFeatures.Freespins;
using Raltero.Slots.WinPresentation.Features.BigWin;
using Zenject;

namespace Raltero.Slots.Transitions
{
    /// <summary>
    /// Presentation model for the free-spins intro and outro and for game music.
    /// </summary>
    public class GameTransitionPM : IGameTransitionPM, IDisposable
    {
        private IFreeSpinsRewardExecutor freeSpinsRewardExecutor;
        private IBigWinBridge bigWinBridge;

        /// <summary>
        /// Music loop flag saved before the free-spins loop, put back at the outro.
        /// </summary>
        private bool previousLoop;

        private IAudioSources audioSources;
        private IAudioClipModel audioModel;

        // Presentation Triggers
        public event Action FreeSpinsPlayIntroRequested;

        // Presentation Triggers Callbacks
        public event Action FreeSpinsOnIntroTransitionsComplete;

        public event Action FreeSpinsOnScreenObsecured;

        private bool freeSpinsMusicEnabled = false;

        private Action pendingIntroComplete;

        [Inject]
        public void Init(IFreeSpinsRewardExecutor freeSpinsRewardExecutor, IBigWinBridge bigWinBridge, IAudioSources audioSources,
            IAudioClipModel audioModel)
        {
            this.freeSpinsRewardExecutor = freeSpinsRewardExecutor;
            this.bigWinBridge = bigWinBridge;

            this.audioSources = audioSources;
            this.audioModel = audioModel;
            previousLoop = false;
            freeSpinsMusicEnabled = false;
        }

        /// <summary>
        /// Handles Master Presentation Call To Present Free Spins Introduction. Listeners of the intro request play the
        /// transition; the complete callback is registered here and invoked when the intro transitions complete.
        /// </summary>
        public void FreeSpinsPlayIntroTransition(Action complete)
        {
            freeSpinsMusicEnabled = true;
            // The callback from the previous intro is removed before this one is added, so only
            // the latest intro's callback runs.
            FreeSpinsOnIntroTransitionsComplete -= pendingIntroComplete;
            pendingIntroComplete = complete;
            FreeSpinsOnIntroTransitionsComplete += complete;

            FreeSpinsPlayIntroRequested?.Invoke();

            PlayFreeSpinsIntroAudio();
        }

        /// <summary>
        /// This function is called when spine intro transitions complete, at this point audio for the end of
        /// transition is played.
        /// </summary>
        public void FreespinsIntroCompleted()
        {
            FreeSpinsOnIntroTransitionsComplete?.Invoke();

            // The intro sound effect is cut before the bonus loop starts.
            audioSources.SoundEffects.Stop();
            StartFreespinsBackgroundLoop();
        }

        /// <summary>
        /// Starts a Freespins background loop different from this game background loop.
        /// </summary>
        private void StartFreespinsBackgroundLoop()
        {
            // Must be saved before loop is forced on, or the outro would put back the forced
            // value.
            previousLoop = audioSources.Music.loop;

            audioSources.Music.clip = audioModel.GetAudioClip(GameTransitionSFX.BonusBackground);
            audioSources.Music.loop = true;
            audioSources.Music.Play();
        }

        /// <summary>
        /// Handles Master Presentation Call To Present Free Spins Outro. This would mean showing a FreeSpins Total and a FreeSpins Total Label. 
        /// Callback passed by paremeters is later used when we want to trigger a terminate event to release this state.
        /// </summary>
        public void FreeSpinsPlayOutroTransition(Action complete)
        {
            freeSpinsMusicEnabled = false;
            // The reward executor's Completed event calls the callback once the total has been
            // shown.
            freeSpinsRewardExecutor.Completed += complete;

            audioSources.SoundEffects.Stop();
            // Puts the loop flag back before stopping, so base music later plays with its old
            // looping.
            audioSources.Music.loop = previousLoop;
            audioSources.Music.Stop();
            audioSources.SoundEffects.PlayOneShot(audioModel.GetAudioClip(GameTransitionSFX.FreeSpinsTotal));

            freeSpinsRewardExecutor.Show();
        }

        public void PlayOpeningTitleMusic()
        {
            audioSources.Music.PlayOneShot(audioModel.GetAudioClip(GameTransitionSFX.OpeningTitle));
        }

        public void PlayBackgroundMusic()
        {
            audioSources.Music.PlayLoop(audioModel.GetAudioClip(GameTransitionSFX.BaseBackground));
        }

        public void StopBackgroundMusic()
        {
            audioSources.Music.Stop();
        }

        private void PlayFreeSpinsOutro()
        {
            audioSources.SoundEffects.Stop();
            audioSources.SoundEffects.PlayOneShot(audioModel.GetAudioClip(GameTransitionSFX.FreeSpinsOutro));
        }

        private void PlayFreeSpinsIntroAudio()
        {
            audioSources.Music.Stop();
            audioSources.Music.clip = audioModel.GetAudioClip(GameTransitionSFX.FreeSpinsIntro);
            audioSources.Music.Play();
        }

        public void Dispose()
        {
            // Clearing the events drops all callbacks added by earlier intros.
            FreeSpinsPlayIntroRequested = null;
            FreeSpinsOnIntroTransitionsComplete = null;
            FreeSpinsOnScreenObsecured = null;
        }
    }
}
