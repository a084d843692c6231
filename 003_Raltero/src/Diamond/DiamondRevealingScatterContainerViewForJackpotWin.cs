/*
 * Unity view that stages the jackpot-win scatter sequence for its presentation model. For each
 * MoveScatterFromPosition it schedules a sound, creates a scatter view by symbol name, records it
 * by reel index and starts it moving. When every recorded scatter is in position, the scatters are
 * destroyed and a jackpot-win prefab is instantiated; its animator's end event clears the records,
 * stops the sound and calls the model's ScattersCompleted. Reveal events mark scatters as
 * revealing, and once all report Revealed a timed wait clears the records.
 */
using System.Collections.Generic;
using Between.Unity;
using Raltero.Slots.Animation;
using Raltero.Slots.Audio;
using Raltero.Slots.GameFeatures.RevealingScatter;
using Raltero.Slots.VisualComponents.DarkReelsOverlay;
using UnityEngine;
using Zenject;

namespace Diamond
{
    public class DiamondRevealingScatterContainerViewForJackpotWin : MonoBehaviour
    {
        //Private fields..
        private IDiamondRevealingScatterContainerJackpotWinPM revealingScatterContainerPM;
        private IFactory<string, DiamondRevealingScatterViewJackpotWin> revealingScatterFactory;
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
        private GameObject _jackpotWin;
        private GameObject _initedJackpotWin;
        /// <summary>
        /// Keys are the 1-based reel index from the model. ScatterInView is a class, so state
        /// changes made while walking Values persist.
        /// </summary>
        private Dictionary<int, ScatterInView> scattersCompleted = new Dictionary<int, ScatterInView>();
        [SerializeField]
        private float fadeInTime = 1f;
        [SerializeField]
        private float fadeOutTime = 1f;
        private ITicker ticker;

        [Inject]
        public void Initialize(IDiamondRevealingScatterContainerJackpotWinPM revealingScatterContainerPM, IFactory<string, DiamondRevealingScatterViewJackpotWin> factory,
            IFactory<BackgroundParticlesView> backgroundParticlesViewFactory, RevealingScatterVO revealingScatterVO, IFactory<SolidDarkOverlayView> darkOverlayView,
            IAudioSources audioSources, IAudioClipModel audioClipModel, ITicker ticker)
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
            // Unity's Invoke calls PlayScatterLoop by name after one second. It is scheduled once
            // per scatter, and each call sets the clip again and restarts playback.
            Invoke("PlayScatterLoop", 1f);
            var scatterView = revealingScatterFactory.Create(symbolName);
            scatterView.ScatterInPosition += OnScatterInPosition;
            // Assigning through the indexer replaces any earlier entry for the same reel instead
            // of throwing on a duplicate key.
            scattersCompleted[reelIndex] = CreateScatterInView(scatterView);

            scatterView.ShowAtPosition(scatterStartPosition, reelIndex);
        }

        private ScatterInView CreateScatterInView(DiamondRevealingScatterViewJackpotWin scatterView)
        {
            return new ScatterInView { scatter = scatterView, state = ScatterInViewState.Moving };
        }

        private void OnScatterInPosition(DiamondRevealingScatterViewJackpotWin scatterView)
        {
            // Each scatter reports its arrival once, so the handler detaches right away.
            scatterView.ScatterInPosition -= OnScatterInPosition;
            ChangeScatterInViewState(scatterView, ScatterInViewState.InPosition);

            // An empty dictionary also passes this check, because AllScattersOnState finds no
            // mismatch and returns true.
            if(AllScattersOnState(ScatterInViewState.InPosition))
            {
                foreach (var item in scattersCompleted.Values)
                {
                    Destroy(item.scatter.gameObject);
                }
                // The prefab is placed at the world origin. OnEntered of its
                // WinTiersEndMechanimEvent behaviour calls OnAnimationEnd, which finishes the
                // whole sequence.
                _initedJackpotWin = Instantiate(_jackpotWin, new Vector3(0, 0, 0), Quaternion.identity);
                _initedJackpotWin.GetComponent<Animator>().GetBehaviour<Raltero.Slots.WinTiersSystem.WinTiersEndMechanimEvent>().OnEntered += OnAnimationEnd;
            }
        }

        void OnAnimationEnd()
        {
            Destroy(_initedJackpotWin);
            OnBackgroundDestroyed();
        }

        private void ChangeScatterInViewState(DiamondRevealingScatterViewJackpotWin scatterView, ScatterInViewState newState)
        {
            foreach(var item in scattersCompleted.Values)
            {
                if(item.scatter == scatterView)
                {
                    item.state = newState;
                    return;
                }
            }
        }

        private bool AllScattersOnState(ScatterInViewState state)
        {
            foreach(var item in scattersCompleted.Values)
            {
                if(item.state != state)
                {
                    return false;
                }
            }

            return true;
        }        
        private void CreateParticlesBackground()
        {
            backgroundParticlesView =  backgroundParticlesFactory.Create();
            backgroundParticlesView.Idling += OnParticlesInPlace;
            // The particles are placed on the scatter stored under key 2, which is the middle one
            // when the keys run from 1 to 3. If that key is missing, the indexer throws.
            backgroundParticlesView.transform.position = scattersCompleted[2].scatter.transform.position;
            backgroundParticlesView.Play();
        }

        private void OnParticlesInPlace()
        {
           backgroundParticlesView.Idling -= OnParticlesInPlace;
           // The model starts scheduling reveals only after the particles go idle, so reveal
           // timing follows the background.
           revealingScatterContainerPM.ScattersInPosition();
        }

        private void OnRevealScatter(int reelIndex, ScatterInfo scatterInfo)
        {
            // This expects OnMoveScatterFromPosition to have recorded a scatter for this reel
            // index; otherwise the indexer throws.
            scattersCompleted[reelIndex].state = ScatterInViewState.Revealing;
            scattersCompleted[reelIndex].scatter.ScatterRevealed += OnScatterRevealed;
            scattersCompleted[reelIndex].scatter.RevealAward(scatterInfo.AwardAmount, scatterInfo.AwardType);
        }

        private void OnScatterRevealed(DiamondRevealingScatterViewJackpotWin scatterView)
        {
            scatterView.ScatterRevealed -= OnScatterRevealed;
            ChangeScatterInViewState(scatterView, ScatterInViewState.Revealed);

            if(AllScattersOnState(ScatterInViewState.Revealed))
            {
                WaitToDestroy();
            }
        }

        private void WaitToDestroy()
        {
            // Waits TimeToWaitToDispose seconds on the shared ticker before clearing the records.
            tween = new TimerTween(revealingScatterVO.TimeToWaitToDispose);
            tween.Completed += OnWaitToDestroyCompleted;
            ticker.SecondsTicked += tween.Update;
        }

        private void OnWaitToDestroyCompleted(float timeRemaining)
        {
            // The tween is detached from the ticker before it is dropped, so it stops receiving
            // updates.
            ticker.SecondsTicked -= tween.Update;
            tween.Completed -= OnWaitToDestroyCompleted;
            tween = null;
            DestroyElements();
        }

        private void DestroyElements()
        {
            scattersCompleted.Clear();
        }

        private void OnBackgroundDestroyed()
        {
            // Clearing the records before notifying the model leaves the dictionary empty for the
            // next run.
            DestroyElements();
            backgroundParticlesView = null;
            ResumeOriginalAudioClip();
            revealingScatterContainerPM.ScattersCompleted();
        }

        private void PlayScatterLoop()
        { 
            audioSources.SoundEffects.clip = audioClipModel.GetAudioClip(DiamondRevealingScatterSound.JackpotWin);
            audioSources.SoundEffects.Play();
        }

        private void ResumeOriginalAudioClip()
        {
            // Stopping the shared sound-effects source also ends the jackpot clip that
            // PlayScatterLoop started.
            audioSources.SoundEffects.Stop();
        }

        //Sub classes..
        enum ScatterInViewState
        {
            Moving,
            InPosition,
            Revealing,
            Revealed
        }

        class ScatterInView
        {
            public DiamondRevealingScatterViewJackpotWin scatter;
            public ScatterInViewState state;
            public bool InPosition;
            public bool Revealed;
        }
    }
}
