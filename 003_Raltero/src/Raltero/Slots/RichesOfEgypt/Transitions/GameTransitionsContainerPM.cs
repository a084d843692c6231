/*
 * Coordinates transition animations and their audio between sequence tasks and the transition
 * view. Tasks call the Play methods, which raise a Requested event that the view turns into an
 * animator trigger; all but PlayIntro also play a one-shot sound. The view then calls the
 * Completed and Started methods, which switch the music and raise the Completed events the tasks
 * wait on. Zenject calls Initialize with the audio sources, clip model and scatter executor before
 * any of these run.
 */
namespace Raltero.Slots.RichesOfEgypt.Transitions {
    using System;
    using Audio;
    using GameFeatures.RevealingScatter;
    using UnityEngine;
    using Zenject;

    public class GameTransitionsContainerPM : IGameTransitionsContainerPM, IGameTransitionsExecutor {
        /// <summary>
        /// Each event starts with an empty delegate, so raising it with no subscriber does not
        /// throw a NullReferenceException.
        /// </summary>
        public event Action IntroAnimationRequested = delegate { };
        public event Action FreespinsIntroRequested = delegate { };
        public event Action FreespinsOutroRequested = delegate { };

        public event Action IntroAnimationCompleted = delegate { };
        public event Action FreespinsIntroAnimationCompleted = delegate { };
        public event Action FreespinsOutroAnimationCompleted = delegate { };

        public event Action HotmodeIntroRequested = delegate { };
        public event Action HotmodeIntroCompleted = delegate { };

        private IAudioSources audioSources;
        private IAudioClipModel audioClipModel;
        private IRevealingScatterExecutor revealScatterExecutor;

        [Inject]
        public void Initialize(IAudioSources audioSources, IAudioClipModel audioClipModel, IRevealingScatterExecutor revealScatterExecutor) {
            this.audioSources = audioSources;
            this.audioClipModel = audioClipModel;
            this.revealScatterExecutor = revealScatterExecutor;
        }

        public void PlayIntro() {
            IntroAnimationRequested();
        }

        public void SplashScreenCompleted() {
            AudioClip introClip = audioClipModel.GetAudioClip(TransitionAudio.Intro);
            audioSources.SoundEffects.PlayOneShot(introClip);
            audioSources.Music.loop = true;
            audioSources.Music.clip = audioClipModel.GetAudioClip(TransitionAudio.Basegame);
            // The looping base-game music is delayed by the intro clip's length, so it starts once
            // the one-shot intro sound ends; a 4-second intro clip starts the music 4 seconds
            // later.
            audioSources.Music.PlayDelayed(introClip.length);
        }

        public void PlayFreespinsIntro() {
            audioSources.SoundEffects.PlayOneShot(audioClipModel.GetAudioClip(TransitionAudio.FreespinsTransition));
            FreespinsIntroRequested();
        }

        /// <summary>
        /// Hot mode reuses the free-spins transition sound; its own Hotmode sound plays later, from
        /// HotModeIntroStarted.
        /// </summary>
        public void PlayHotmodeIntro() {
            audioSources.SoundEffects.PlayOneShot(audioClipModel.GetAudioClip(TransitionAudio.FreespinsTransition));
            HotmodeIntroRequested();
        }

        public void PlayFreespinsOutro() {
            audioSources.SoundEffects.PlayOneShot(audioClipModel.GetAudioClip(TransitionAudio.FreespinsOutro));
            FreespinsOutroRequested();
        }

        public void IntroCompleted() {
            audioSources.SoundEffects.PlayOneShot(audioClipModel.GetAudioClip(TransitionAudio.WelcomeToMyWorld));
            IntroAnimationCompleted();
        }

        /// <summary>
        /// The view calls this after either the normal free-spins intro or the hot-mode intro, so
        /// both switch to the free-spins ambiance and raise the same completion event.
        /// </summary>
        public void FreespinsIntroCompleted() {
            audioSources.Music.clip = audioClipModel.GetAudioClip(TransitionAudio.FreespinsAmbiance);
            audioSources.Music.Play();

            FreespinsIntroAnimationCompleted();
        }

        public void FreespinsOutroCompleted() {
            audioSources.Music.clip = audioClipModel.GetAudioClip(TransitionAudio.Basegame);
            audioSources.Music.Play();

            FreespinsOutroAnimationCompleted();
        }

        public void HotModeIntroStarted() {
            audioSources.SoundEffects.PlayOneShot(audioClipModel.GetAudioClip(TransitionAudio.Hotmode));
        }

        /// <summary>
        /// Reached through the view once the reels are hidden during the free-spins intro.
        /// </summary>
        public void NotifyFreespinsIntroReelHided() {
            revealScatterExecutor.SetScattersVisible();
        }
    }
}
