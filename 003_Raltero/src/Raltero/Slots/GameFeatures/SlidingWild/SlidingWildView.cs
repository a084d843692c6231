using UnityEngine;

using System;
using Raltero.Slots.Animation;
using Raltero.Slots.Audio;
using Between.Unity;
using Raltero.Slots.RalteroTime;
using Raltero.Slots.Reels.Models;
using Zenject;


namespace Raltero.Slots.GameFeatures.SlidingWild
{
    // Sliding Wild wraps a controller around the animation and VO for it
    public class SlidingWildView : MonoBehaviour
    {        
        /// <summary>
        /// Raised after each single slide step, with the wild moved one reel left.
        /// </summary>
        public event Action<SlidingWildView> OnSlideComplete;       // event to notify the listener when this thing has finished
        /// <summary>
        /// Raised only when the wild has slid past reel 0, so its owner can destroy it.
        /// </summary>
        public event Action<SlidingWildView> OnWildLeavesGrid;      // notify when wild leaves grid to be destroyed by the model

        private int currentReelIndex;                               // where this wild currently is in the reel set
        public int CurrentReelIndex { get { return currentReelIndex; } }    // how to access this information. 

        private Vector2Tween slideTween;
        private ITime time;
        private TimerTween delayTween;

        private SlidingWildVO vo;       // data for the sliding wild
        private IAudioSource sfxAudioSource;    // what will play the sounds for this sliding wild

        private IAudioClipModel audioModel; // data for the sliding wild audio

        private Animator animator;
        private ITilesGridInfoModel tilesGridInfo;


        [Inject]
        public void OnPostInject(ITilesGridInfoModel tilesGridInfo, ITime time, SlidingWildVO slidingWildVO, IAudioSources audioSources, IAudioClipModel audioModel)
        {
            this.time = time;
            this.audioModel = audioModel;
            this.tilesGridInfo = tilesGridInfo;

            vo = slidingWildVO;
            animator = GetComponent<Animator>();
            // Set at injection, so the wild shows expanded before any slide.
            animator.SetTrigger("TriggerJumpToExpanded");           // expand the sprite initially on awake

            sfxAudioSource = audioSources.SoundEffects;
        }

        private void OnDestroy()
        {
            OnSlideComplete = null;
            OnWildLeavesGrid = null;
        }

        public void Initialise(int reelIndex)                       // which reel is this view assigned to
        {
            currentReelIndex = reelIndex;
        }

        // our life cycle for this sliding wild!
        public void SlideWild(float delay)
        {
            // A delay of zero or less starts the slide at once in this same call.
            if (delay > 0.0f)
            {
                delayTween = new TimerTween(delay);
                delayTween.Completed += OnDelayComplete;
            }
            else
            {
                OnDelayComplete(0.0f);
            }
        }

        // we do one thing per call.   animate, slide
        private void OnDelayComplete(float unusedTime)
        {
            // Clearing the delay tween stops Update from advancing a finished timer.
            if (delayTween != null)
            {
                delayTween.Completed -= OnDelayComplete;
                delayTween = null;
            }

            animator.SetTrigger("TriggerSlide");

            // And slide it to the left.
            slideTween = new Vector2Tween(transform.position, GetNextSlideDestination(), GetHorizontalSlidingDuration(), HorizontalEasingFunc);
            // The tween writes world position each step, so the parent's own movement is not
            // followed.
            slideTween.ValueUpdated += updatedValue => transform.position = updatedValue;
            slideTween.Completed += OnSlideTweenComplete;

            sfxAudioSource.PlayOneShot(audioModel.GetAudioClip(SlidingWildSFX.SlideWild));
        }

        #region METHODS TO INTERROGATE LOCATIONS FOR ANIMATION PATHS
        /// <summary>
        /// Target is the center of the reel to the left; from reel 0 it is one tile width left of
        /// reel 0, off the grid.
        /// </summary>
        private Vector2 GetNextSlideDestination()
        {
            var x = 0.0f;
            if (currentReelIndex > 0)
                x = tilesGridInfo.GetReelCenterPointWorldPosition((uint)(currentReelIndex - 1)).x;               
            else
                x = tilesGridInfo.GetReelCenterPointWorldPosition(0).x - tilesGridInfo.GetTileWidth();
            
            return new Vector2(x, transform.position.y);
        }

        private float GetHorizontalSlidingDuration()
        {
            // Duration is the time of the curve's last key, e.g. keys ending at 0.8 give a 0.8
            // second slide.
            return vo.SlidingCurve.keys[vo.SlidingCurve.keys.Length - 1].time;
        }

        private float HorizontalEasingFunc(float value)
        {
            // Rescales the value to curve time before sampling; input in 0 to 1 maps onto the
            // whole curve.
            value *= GetHorizontalSlidingDuration();
            return vo.SlidingCurve.Evaluate(value);
        }
        #endregion

        // run the animations itself now
        private void Update()
        {
            if (slideTween != null)
            {
                // Both tweens advance on the injected time source, not Unity's Time, so game time
                // scaling applies.
                slideTween.Update(time.GetTimeDeltaInSeconds());
            }

            if (delayTween != null)
            {
                delayTween.Update(time.GetTimeDeltaInSeconds());
            }
        }

        private void HandleWildLeavingGrid()
        {
            if(currentReelIndex < 0 )
            {
                if(OnWildLeavesGrid != null)
                {
                    OnWildLeavesGrid(this);
                }
            }
        }

        public void OnSlideTweenComplete(float obj)
        {
            // The index drops by one per step, so it reaches -1 after sliding left of reel 0.
            currentReelIndex -= 1;
            slideTween.Completed -= OnSlideTweenComplete;
            // The leaves-grid event fires before OnSlideComplete for the same step.
            HandleWildLeavingGrid();

            if (OnSlideComplete != null)
            {
                OnSlideComplete(this);
            }
        }
    }
}
