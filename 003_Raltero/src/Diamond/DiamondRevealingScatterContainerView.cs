/*
 * Shows the scatter reveal on screen by reacting to a presentation model's events. For each
 * MoveScatterFromPosition it creates a scatter view by symbol name, records it in
 * scattersCompleted under its reel index with state Moving, and starts its move. Once every
 * recorded scatter reports InPosition, a big-win object is spawned; when its animation ends,
 * everything is torn down and the model is told the sequence is complete. A RevealScatter event
 * sets that scatter to Revealing and shows its award. When all scatters report Revealed, a
 * ticker-driven timer waits TimeToWaitToDispose and then destroys them. Both all-in-state checks
 * read the per-scatter state stored in the dictionary.
 */
using System.Collections.Generic;
using Raltero.Slots.Animation;
using Raltero.Slots.Audio;
using Raltero.Slots.GameFeatures.RevealingScatter;
using Raltero.Slots.VisualComponents.DarkReelsOverlay;
using UnityEngine;
using Zenject;

using Between.Unity;
using Raltero.Slots.WinTiersSystem;

namespace Diamond
{
    public class DiamondRevealingScatterContainerView : MonoBehaviour
    {
        private IDiamondRevealingScatterContainerPM revealingScatterContainerPM;
        private IFactory<string, DiamondRevealingScatterView> revealingScatterFactory;
        private IFactory<BackgroundParticlesView> backgroundParticlesFactory;
        private IFactory<SolidDarkOverlayView> darkOverlayViewFactory;
        private IAudioSources audioSources;
        private IAudioClipModel audioClipModel;

        private RevealingScatterVO revealingScatterVO;
        private AudioClip clipToResume;
        private TimerTween tween;
        private BackgroundParticlesView backgroundParticlesView;
        private SolidDarkOverlayView darkOverlayView;
        [SerializeField]
        private GameObject _bigWin;
        private GameObject _initedBigWin;

        [SerializeField]
        private float fadeInTime = 1f;

        [SerializeField]
        private float fadeOutTime = 1f;

        enum ScatterInViewState
        {
            Moving,
            InPosition,
            Revealing,
            Revealed,
        }

        class ScatterInView
        {
            public DiamondRevealingScatterView scatter;
            public ScatterInViewState state;
            public bool InPosition;
            public bool Revealed;
        }

        /// <summary>
        /// Keyed by the reel index the model sends, counting up from 1. A repeated index replaces
        /// the earlier entry, which is then no longer tracked or destroyed here.
        /// </summary>
        private Dictionary<int, ScatterInView> scattersCompleted = new Dictionary<int, ScatterInView>();
        private ITicker ticker;

        [Inject]
        public void Initialize(
            IDiamondRevealingScatterContainerPM revealingScatterContainerPM,
            IFactory<string, DiamondRevealingScatterView> factory,
            IFactory<BackgroundParticlesView> backgroundParticlesViewFactory,
            RevealingScatterVO revealingScatterVO,
            IFactory<SolidDarkOverlayView> darkOverlayView,
            IAudioSources audioSources,
            IAudioClipModel audioClipModel,
            ITicker ticker)
        {
            revealingScatterFactory = factory;
            backgroundParticlesFactory = backgroundParticlesViewFactory;
            this.revealingScatterContainerPM = revealingScatterContainerPM;
            this.revealingScatterContainerPM.MoveScatterFromPosition += OnMoveScatterFromPosition;
            this.revealingScatterContainerPM.RevealScatter += OnRevealScatter;
            this.revealingScatterVO = revealingScatterVO;
            darkOverlayViewFactory = darkOverlayView;

            this.audioSources = audioSources;
            this.audioClipModel = audioClipModel;
            this.ticker = ticker;
        }

        public void OnMoveScatterFromPosition(Vector2 scatterStartPosition, int reelIndex, string symbolName)
        {
            // Unity's Invoke finds the method by its name string after one second, so renaming
            // PlayScatterLoop breaks this call without a compile error. It runs once for each
            // scatter created.
            Invoke("PlayScatterLoop", 1f);
            DiamondRevealingScatterView scatterView = revealingScatterFactory.Create(symbolName);

            // setup events for new scatter view
            scatterView.ScatterInPosition += OnScatterInPosition;

            // add to completed dictionary
            scattersCompleted[reelIndex] = CreateScatterInView(scatterView);

            // show scatter view
            scatterView.ShowAtPosition(scatterStartPosition, reelIndex);
        }

        private ScatterInView CreateScatterInView(DiamondRevealingScatterView scatterView)
        {
            var scatterInView = new ScatterInView();
            scatterInView.scatter = scatterView;
            scatterInView.state = ScatterInViewState.Moving;

            return scatterInView;
        }

        private void OnScatterInPosition(DiamondRevealingScatterView scatterView)
        {
            // remove event handle for the same event we just received
            scatterView.ScatterInPosition -= OnScatterInPosition;

            ChangeScatterInViewState(scatterView, ScatterInViewState.InPosition);

            // check if all are in position
            if (AllScattersOnState(ScatterInViewState.InPosition))
            {
                // The big-win object is spawned only when the last scatter arrives. Its
                // WinTiersEndMechanimEvent entering marks the end of the animation and starts the
                // teardown in OnAnimationEnd.
                _initedBigWin = GameObject.Instantiate(_bigWin, new Vector3(0, 10, 0), Quaternion.identity) as GameObject;
                var MechanimEvent = _initedBigWin.GetComponent<Animator>().GetBehaviour<WinTiersEndMechanimEvent>();
                MechanimEvent.OnEntered += OnAnimationEnd;
            }
        }

        private void OnAnimationEnd()
        {
            Destroy(_initedBigWin);
            OnBackgroundDestroyed();
        }

        private void ChangeScatterInViewState(DiamondRevealingScatterView scatterView, ScatterInViewState newState)
        {
            // Finds the entry by reference; a view that is not in the dictionary is ignored.
            foreach (var scatterInView in scattersCompleted.Values)
            {
                if (scatterInView.scatter == scatterView)
                {
                    scatterInView.state = newState;
                    break;
                }
            }
        }

        /// <summary>
        /// Returns true for an empty dictionary, since no entry can fail the check.
        /// </summary>
        private bool AllScattersOnState(ScatterInViewState state)
        {
            foreach (var scatterInView in scattersCompleted.Values)
            {
                if (scatterInView.state != state)
                    return false;
            }

            return true;
        }

        private void CreateParticlesBackground()
        {
            backgroundParticlesView = backgroundParticlesFactory.Create();
            backgroundParticlesView.Idling += OnParticlesInPlace;
            // Centres the particles on the scatter at index 2, the middle of indices 1 to 3; the
            // lookup throws if nothing is stored under 2.
            backgroundParticlesView.transform.position = scattersCompleted[2].scatter.transform.position;
            backgroundParticlesView.Play();
        }

        private void OnParticlesInPlace()
        {
            backgroundParticlesView.Idling -= OnParticlesInPlace;
            // The model starts its reveal timers only after the particles report Idling.
            revealingScatterContainerPM.ScattersInPosition();
        }

        private void OnRevealScatter(int reelIndex, ScatterInfo scatterInfo)
        {
            // Expects a scatter to exist for this index. The handler is attached before
            // RevealAward starts the reveal, so its completion event cannot be missed.
            scattersCompleted[reelIndex].state = ScatterInViewState.Revealing;
            scattersCompleted[reelIndex].scatter.ScatterRevealed += OnScatterRevealed;
            scattersCompleted[reelIndex].scatter.RevealAward(scatterInfo.AwardAmount, scatterInfo.AwardType);
        }

        private void OnScatterRevealed(DiamondRevealingScatterView scatterView)
        {
            scatterView.ScatterRevealed -= OnScatterRevealed;
            ChangeScatterInViewState(scatterView, ScatterInViewState.Revealed);

            if (AllScattersOnState(ScatterInViewState.Revealed))
            {
                WaitToDestroy();
            }
        }

        private void WaitToDestroy()
        {
            // The single tween field is subscribed to the ticker here and detached again in
            // OnWaitToDestroyCompleted.
            tween = new TimerTween(revealingScatterVO.TimeToWaitToDispose);
            tween.Completed += OnWaitToDestroyCompleted;
            ticker.SecondsTicked += tween.Update;
        }

        private void OnWaitToDestroyCompleted(float timeRemaining)
        {
            // Both unsubscriptions must happen before tween is set to null, because reading
            // tween.Update from a null reference would throw.
            ticker.SecondsTicked -= tween.Update;
            tween.Completed -= OnWaitToDestroyCompleted;
            tween = null;
            DestroyElements();
        }

        private void DestroyElements()
        {
            foreach (var scatterInView in scattersCompleted.Values)
            {
                Destroy(scatterInView.scatter.gameObject);
            }

            // Clearing the dictionary resets both all-in-state checks for the next run.
            scattersCompleted.Clear();
        }

        /// <summary>
        /// Runs after the big-win animation. It removes the scatters, stops the sound effect and
        /// tells the model to finish; DiamondRevealingScatterContainerPM then removes its ticker
        /// subscription and raises Completed.
        /// </summary>
        private void OnBackgroundDestroyed()
        {
            DestroyElements();
            backgroundParticlesView = null;

            ResumeOriginalAudioClip();
            revealingScatterContainerPM.ScattersCompleted();
        }

        private void PlayScatterLoop()
        {
            // Plays the StartRevealing clip on the shared sound-effects source, replacing whatever
            // clip it held; ResumeOriginalAudioClip only stops that source.
            audioSources.SoundEffects.clip = audioClipModel.GetAudioClip(RevealingScatterSound.StartRevealing);
            audioSources.SoundEffects.Play();
        }

        private void ResumeOriginalAudioClip()
        {
            audioSources.SoundEffects.Stop();
        }
    }
}
