/*
 * Drives the Wof10x highlight and reel-spin animations. A presenter forwards calls to a
 * MonoBehaviour view, and the view registers itself with the presenter during injection, so the
 * presenter works only after that. The view fires named triggers on three Animators. Two flags let
 * a stop or skip trigger fire only after its matching start. A bet change also ends a running
 * frame highlight, and OnDestroy removes that subscription.
 */
using Raltero.Slots.Reels.Views;
using Raltero.Slots.WinSequence;
using Raltero.Slots.WinSequence.Skip;
using UnityEngine;
using Zenject;
using Raltero.Slots.Bets;

namespace Raltero.Slots.Wof10x.Highlighter
{
    public class Wof10HighLighterPresenter : IWof10HighLighterPresenter
    {
        Wof10xHighlighterView _view;

        /// <summary>
        /// Called by the view's Init. Every other presenter method forwards to _view, so it fails
        /// before this has run.
        /// </summary>
        public void SetView(Wof10xHighlighterView view)
        {
            _view = view;
        }

        public void PlayEffect(EffectID id)
        {
            _view.PlayEffct(id);
        }

        public void stopEffect()
        {
            _view.StopEffect();
        }

        public void PlayReelSpinSfx()
        { _view.PlayReelSpinSound(); }

        public void SkipReelSpinSfx()
        {
            _view.SkipReelSpinSound();
        }
    }

    public class Wof10xHighlighterView : MonoBehaviour
    {
        public Animator FireParticalAnimator;
        public Animator frameHighlighterAnimator;
        public Animator MainANimator;
        [SerializeField] private SkipWinSequenceBehaviour _skipBehaviour = SkipWinSequenceBehaviour.InstantSkip;

        public string TriggerReelSPin = "TriggerReelSpin";
        public string TriggerSkipReelSpin = "TriggerReelSpinMusicSkip";
        /// <summary>
        /// Null by default, so it must be set in the inspector. The fire and highlight effects both
        /// use FireTrigger, each on its own Animator.
        /// </summary>
        public string FireTrigger = null;
        public string StopTrigger = null;
        /// <summary>
        /// Set only by the highlight effect, so StopEffect and bet changes reset only the frame
        /// highlight.
        /// </summary>
        private bool isHighLightEffectRunning = false;
        /// <summary>
        /// True between a reel-spin trigger and its skip, so a skip is sent at most once per play.
        /// </summary>
        private bool isReelSpinIsPlaying = false;

        private ISpinScheduler _SpinScheduler;
        private IWinSequenceModel _winSequenceModel;
        private Wof10HighLighterPresenter _wof10HighLighterPresenter;
        private IBetModel _betModel;

        [Inject]
        void Init(Wof10HighLighterPresenter wof10HighLighterPresenter, IBetModel betModel,
            ISpinScheduler SpinScheduler,
            IWinSequenceModel winSequenceModel)
        {
            _wof10HighLighterPresenter = wof10HighLighterPresenter;
            // The view hands itself to the injected presenter here, before any effect call can
            // reach it.
            _wof10HighLighterPresenter.SetView(this);
            _betModel = betModel;
            // Removed in OnDestroy so the bet model does not keep calling a destroyed view.
            _betModel.Updated += OnBetUpdate;
            _SpinScheduler = SpinScheduler;
            _winSequenceModel = winSequenceModel;
        }

        public void PlayEffct(EffectID id)
        {
            switch (id)
            {
                // The fire effect sets no flag, so StopEffect and bet updates never send it a stop
                // trigger.
                case EffectID.fireEffect: FireParticalAnimator.SetTrigger(FireTrigger); break;
                case EffectID.HighlightEffect: isHighLightEffectRunning = true; frameHighlighterAnimator.SetTrigger(FireTrigger); break;
            }
        }

        public void PlayReelSpinSound()
        {
            // Without a main Animator this does nothing and the flag stays false, so a later skip
            // also does nothing.
            if (MainANimator != null)
            {
                MainANimator.SetTrigger(TriggerReelSPin);
                isReelSpinIsPlaying = true;
            }
        }

        public void SkipReelSpinSound()
        {
            // A skip takes effect only after a play that has not already been skipped.
            if (MainANimator != null && isReelSpinIsPlaying)
            {
                MainANimator.SetTrigger(TriggerSkipReelSpin);
                isReelSpinIsPlaying = false;
            }
        }

        /// <summary>
        /// Same checks and trigger as the parameterless overload.
        /// </summary>
        public void SkipReelSpinSound(SkipWinSequenceBehaviour _skipWinSequenceBehaviour)
        {
            if (MainANimator != null && isReelSpinIsPlaying)
            {
                MainANimator.SetTrigger(TriggerSkipReelSpin);
                isReelSpinIsPlaying = false;
            }
        }

        private void OnBetUpdate()
        {
            // A bet change stops a running highlight with the same trigger that StopEffect uses.
            if (isHighLightEffectRunning)
            {
                isHighLightEffectRunning = false;
                frameHighlighterAnimator.SetTrigger(StopTrigger);
            }
        }

        private void OnDestroy()
        {
            _betModel.Updated -= OnBetUpdate;
        }

        public void StopEffect()
        {
            if (isHighLightEffectRunning)
            {
                isHighLightEffectRunning = false;
                frameHighlighterAnimator.SetTrigger(StopTrigger);
            }
        }
    }
}
