/*
 * Drives the huge-win presentation from presenter events. OnShowAnim spawns the huge-win prefab
 * and plays a sound one second later. When the prefab's animator enters the state holding
 * WinTiersEndMechanimEvent, OnAnimationEnd destroys the prefab, clears tracked scatters, stops the
 * sound and calls ScattersCompleted. Scatter views are tracked by reel index and move through
 * Moving, InPosition, Revealing and Revealed; RevealScatter events start each reveal. Once all are
 * revealed, a ticker-driven timer waits TimeToWaitToDispose before clearing them.
 */
using System.Collections.Generic;
using Between.Unity;
using Raltero.Slots.Audio;
using Raltero.Slots.Extensions.Vector3;
using Raltero.Slots.GameFeatures.RevealingScatter;
using Raltero.Slots.VisualComponents.DarkReelsOverlay;
using Raltero.Slots.Animation;
using Raltero.Slots.WinTiersSystem;
using UnityEngine;
using Zenject;
using WinTiersEndMechanimEvent = Raltero.Slots.WinTiersSystem.WinTiersEndMechanimEvent;

namespace Diamond
{
    public class DiamondRevealingScatterContainerViewForHugeWin : MonoBehaviour
    {
        [SerializeField] private float  fadeInTime = 1.0f;
        [SerializeField] private float  fadeOutTime = 1.0f;
        [SerializeField] private GameObject _hugeWin;
        private GameObject _initedHugeWin;

        private IDiamondRevealingScatterContainerHugeWinPM revealingScatterContainerPM;
        private IFactory<string, DiamondRevealingScatterViewHugeWin> revealingScatterFactory;
        private IFactory<BackgroundParticlesView> backgroundParticlesFactory;
        private IFactory<SolidDarkOverlayView> darkOverlayViewFactory;
        private IAudioSources audioSources;
        private IAudioClipModel audioClipModel;
        private RevealingScatterVO revealingScatterVO;
        /// <summary>
        /// Keyed by reel index; the presenter sends 1 to 3, and CreateParticlesBackground reads key
        /// 2.
        /// </summary>
        private Dictionary<int, ScatterInView> scattersCompleted = new Dictionary<int, ScatterInView>();
        private AudioClip clipToResume;
        private TimerTween tween;
        private BackgroundParticlesView backgroundParticlesView;
        private SolidDarkOverlayView darkOverlayView;
        
        internal class ScatterInView
        {
            public DiamondRevealingScatterViewHugeWin scatter;
            public ScatterInViewState state;
            public bool InPosition;
            public bool Revealed;
        }

        internal enum ScatterInViewState
        {
            Moving,
            InPosition,
            Revealing,
            Revealed
        }
        
        private ITicker ticker;

        [Inject]
        public void Initialize(IDiamondRevealingScatterContainerHugeWinPM revealingScatterContainerPM, 
        IFactory<string, DiamondRevealingScatterViewHugeWin> factory, 
            IFactory<BackgroundParticlesView> backgroundParticlesViewFactory, 
            RevealingScatterVO revealingScatterVO, IFactory<SolidDarkOverlayView> darkOverlayView,
            IAudioSources audioSources, IAudioClipModel audioClipModel, ITicker ticker)
        {
            revealingScatterFactory = factory;
            backgroundParticlesFactory = backgroundParticlesViewFactory;
            this.revealingScatterContainerPM = revealingScatterContainerPM;
            this.revealingScatterVO = revealingScatterVO;
            this.revealingScatterContainerPM.ShowAnim += OnShowAnim;
            this.revealingScatterContainerPM.RevealScatter += OnRevealScatter;
            darkOverlayViewFactory = darkOverlayView;
            this.audioSources = audioSources;
            this.audioClipModel = audioClipModel;
            this.ticker = ticker;
        }

        public void OnShowAnim()
        {
            // Invoke looks up PlayScatterLoop by name, so the string must match that method.
            Invoke("PlayScatterLoop", 1);
            PlayHugeWinAnim();
        }
        
        /// <summary>
        /// Ignores its arguments and does the same as OnShowAnim.
        /// </summary>
        public void OnMoveScatterFromPosition(Vector2 scatterStartPosition, int reelIndex, string symbolName)
        {
            Invoke("PlayScatterLoop", 1);
            PlayHugeWinAnim();
        }

        private ScatterInView CreateScatterInView(DiamondRevealingScatterViewHugeWin scatterView)
        {
            return new ScatterInView
            {
                scatter = scatterView,
                state = ScatterInViewState.Moving
            };
        }

        /// <summary>
        /// The prefab is spawned at the world origin. Its Animator must carry a
        /// WinTiersEndMechanimEvent behaviour, through which the end-of-animation callback is
        /// hooked.
        /// </summary>
        private void PlayHugeWinAnim()
        {
            _initedHugeWin = GameObject.Instantiate(_hugeWin, new Vector3(0, 0, 0), Quaternion.identity);
            _initedHugeWin.GetComponent<Animator>().GetBehaviour<WinTiersEndMechanimEvent>().OnEntered += OnAnimationEnd;
        }

        /// <summary>
        /// Each view reports only once, since it unsubscribes itself. When every tracked scatter is
        /// InPosition, all scatter objects are destroyed and the huge-win prefab is spawned, as in
        /// PlayHugeWinAnim.
        /// </summary>
        private void OnScatterInPosition(DiamondRevealingScatterViewHugeWin scatterView)
        {
            scatterView.ScatterInPosition -= OnScatterInPosition;
            ChangeScatterInViewState(scatterView, ScatterInViewState.InPosition);

            if (AllScattersOnState(ScatterInViewState.InPosition))
            {
                foreach (var scatterIn in scattersCompleted.Values)
                {
                    Destroy(scatterIn.scatter.gameObject);
                }
                _initedHugeWin = GameObject.Instantiate(_hugeWin, new Vector3(0, 0, 0), Quaternion.identity);
                _initedHugeWin.GetComponent<Animator>().GetBehaviour<WinTiersEndMechanimEvent>().OnEntered += OnAnimationEnd;
            }
        }
        
        /// <summary>
        /// This is the only path in this class that reports ScattersCompleted to the presenter.
        /// </summary>
        private void OnAnimationEnd()
        {
            Destroy(_initedHugeWin);
            OnBackgroundDestroyed();
        }

        /// <summary>
        /// Matches by reference using a linear scan; an untracked view leaves every state
        /// unchanged.
        /// </summary>
        private void ChangeScatterInViewState(DiamondRevealingScatterViewHugeWin scatterView, ScatterInViewState newState)
        {
            foreach (var view in scattersCompleted.Values)
            {
                if (view.scatter == scatterView)
                {
                    view.state = newState;
                    return;
                }
            }
        }

        /// <summary>
        /// Returns true for an empty dictionary, including after DestroyElements has cleared it.
        /// </summary>
        private bool AllScattersOnState(ScatterInViewState state)
        {
            foreach (var view in scattersCompleted.Values)
            {
                if (view.state != state)
                {
                    return false;
                }
            }

            return true;
        }

        private void CreateParticlesBackground()
        {
            backgroundParticlesView = backgroundParticlesFactory.Create();
            backgroundParticlesView.Idling += OnParticlesInPlace;
            // The dictionary indexer throws KeyNotFoundException if no scatter is tracked under
            // key 2.
            backgroundParticlesView.transform.position = scattersCompleted[2].scatter.transform.position;
            backgroundParticlesView.Play();
        }

        /// <summary>
        /// One-shot: once the particles are idling, the presenter starts its timed reveals.
        /// </summary>
        private void OnParticlesInPlace()
        {
            backgroundParticlesView.Idling -= OnParticlesInPlace;
            revealingScatterContainerPM.ScattersInPosition();
        }

        private void OnRevealScatter(int reelIndex, ScatterInfo scatterInfo)
        {
            // reelIndex comes from the presenter's schedule and must already be a key here. The
            // handler is attached before RevealAward so that a completion raised during that call
            // is still heard.
            scattersCompleted[reelIndex].state = ScatterInViewState.Revealing;
            scattersCompleted[reelIndex].scatter.ScatterRevealed += OnScatterRevealed;
            scattersCompleted[reelIndex].scatter.RevealAward(scatterInfo.AwardAmount, scatterInfo.AwardType);
        }

        private void OnScatterRevealed(DiamondRevealingScatterViewHugeWin scatterView)
        {
            scatterView.ScatterRevealed -= OnScatterRevealed;
            ChangeScatterInViewState(scatterView, ScatterInViewState.Revealed);
            // Only the last scatter to finish starts the disposal wait.
            if (AllScattersOnState(ScatterInViewState.Revealed))
            {
                WaitToDestroy();
            }
        }

        /// <summary>
        /// The tween advances only while it is hooked to the ticker; OnWaitToDestroyCompleted
        /// unhooks both handlers and drops the tween.
        /// </summary>
        private void WaitToDestroy()
        {
            tween = new TimerTween(revealingScatterVO.TimeToWaitToDispose);
            tween.Completed += OnWaitToDestroyCompleted;
            ticker.SecondsTicked += tween.Update;
        }

        private void OnWaitToDestroyCompleted(float timeRemaining)
        {
            ticker.SecondsTicked -= tween.Update;
            tween.Completed -= OnWaitToDestroyCompleted;
            tween = null;
            DestroyElements();
        }

        /// <summary>
        /// Clears only the tracking dictionary; scatter objects are not destroyed here.
        /// </summary>
        private void DestroyElements()
        {
            scattersCompleted.Clear();
        }

        private void OnBackgroundDestroyed()
        {
            DestroyElements();
            backgroundParticlesView = null;
            ResumeOriginalAudioClip();
            revealingScatterContainerPM.ScattersCompleted();
        }

        //** AUDIO FUNCTIONS **

        private void PlayScatterLoop()
        {
            audioSources.SoundEffects.clip = audioClipModel.GetAudioClip(RevealingScatterSound.Revealed);
            audioSources.SoundEffects.Play(0);
        }

        private void ResumeOriginalAudioClip()
        {
            // Stops the sound-effects source; nothing earlier is restored.
            audioSources.SoundEffects.Stop();
        }
    }
}
