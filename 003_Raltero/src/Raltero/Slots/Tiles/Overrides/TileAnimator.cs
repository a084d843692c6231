/*
 * Picks and implements the animation backend behind a tile view. CreateAnimator inspects the
 * tile's GameObject. A Mechanim Animator whose controller has a MechanimTileControllerBridge
 * behaviour gets a TileAnimationController. Any other Animator gets a MechanimTileAnimator. A
 * FlipBookAnimator gets a FlipBookTileAnimator, and anything else gets the no-op
 * DefaultBaseTileAnimator. Each backend that reports finished animations does so through the
 * shared Completed event, raised by TriggerCompleted with the tile view and the animation's string
 * name, so callers can wait on a tile the same way whatever the backend.
 */
using System;
using Raltero.Slots.Animation;
using Raltero.Slots.Logging;
using Raltero.Slots.Rendering;
using Raltero.Slots.Tiles.Animation;
using Raltero.Slots.Tiles.Factories;
using Raltero.Slots.Utils;
using UnityEngine;

namespace Raltero.Slots.Tiles.Overrides 
{   
    public abstract class BaseTileAnimator : ITileAnimator
    {
        #region Fields
        /// <summary>
        /// Each concrete constructor sets this, and it is sent as the first argument of Completed.
        /// DefaultBaseTileAnimator never sets it.
        /// </summary>
        protected ITileView tileView;
        #endregion
        
        #region Properties
        public abstract Animator Animator { get; }
        #endregion

        #region Events
        public event Action<ITileView, string> Completed;
        #endregion
        
        #region Public Methods
        public abstract void Animate(TileAnimation animationName);
        public abstract void Animate(string animation);
        public abstract void ForgetCurrentAnimation();
        public abstract void BackToIdle();
        public abstract void Enable();
        public abstract void Disable();
        #endregion
        
        /// <summary>
        /// Reset only returns the tile to idle. TileView.Reset calls Disable after it.
        /// </summary>
        public void Reset()
        {
            BackToIdle();
        }

        #region Protected Methods
        protected void TriggerCompleted(string animationName)
        {
            Completed?.Invoke(tileView, animationName);
        }
        #endregion

        // UI States are not behaviours. they are regularly created objects. 
        // The decision whether to use a Mechanim animator or a Sprite animator is taken here
        // Mechanim Animator should only exist in the animated prefab.
        public static ITileAnimator CreateAnimator(GameObject gameObject)
        {
            // The Animator is checked before the FlipBookAnimator, so a GameObject that carries
            // both is driven by Mechanim.
            var mechanimAnimator = gameObject.GetComponent<Animator>();
            if (mechanimAnimator != null)
            {
                // GetBehaviour searches the state machine behaviours of the animator's controller,
                // not the GameObject's components.
                var mechanim = mechanimAnimator.GetBehaviour<MechanimTileControllerBridge>();
                if (mechanim != null)
                {
                    return new TileAnimationController(gameObject.GetComponent<ITileView>(), mechanimAnimator);
                }
                return new MechanimTileAnimator(gameObject.GetComponent<ITileView>(), mechanimAnimator); 
            }
            var flipbookComponent = gameObject.GetComponent<FlipBookAnimator>();
            if (flipbookComponent != null)
            {
            return new FlipBookTileAnimator(gameObject.GetComponent<ITileView>(), flipbookComponent);
            }
            // The fallback lets callers use the animator without null checks. Every member does
            // nothing, and it never raises Completed.
            return new DefaultBaseTileAnimator();
        }
    }
    
    public class DefaultBaseTileAnimator : BaseTileAnimator
    {
        public override Animator Animator => null;
        public override void Animate(TileAnimation animationName){}
        public override void Animate(string animationName){}
        public override void ForgetCurrentAnimation(){}
        public override void BackToIdle() {}
        public override void Enable() {}
        public override void Disable() {}
    }

    #region BaseTileAnimators

    public class FlipBookTileAnimator : BaseTileAnimator
    {
        public override Animator Animator => null;
        private FlipBookAnimator animator;
        
        /// <summary>
        /// Every flipbook completion is forwarded through OnAnimatorCompleted for as long as this
        /// wrapper exists.
        /// </summary>
        public FlipBookTileAnimator(ITileView tileView, FlipBookAnimator animator)
        {
            this.tileView = tileView;
            this.animator = animator;
            this.animator.Completed += OnAnimatorCompleted;
        }
        public override void Animate(TileAnimation animationName)
        {
            animator.Animate(animationName);
        }
        
        public override void Animate(string animation)
        {
            // String names pass through TileAnimationId.GetEnum, so an unknown name throws here
            // instead of being reported as completed.
            Animate(TileAnimationId.GetEnum(animation));
        }
        
        public override void ForgetCurrentAnimation() {}

        public void LoopAnimation(TileAnimation animationName)
        {
            animator.LoopAnimation(animationName);
        }

        public void OnAnimatorCompleted(TileAnimation animationName)
        {
            // Reports the enum's description string from Enumeration.GetEnumDescription, the same
            // conversion MechanimTileAnimator.Animate(TileAnimation) applies.
            TriggerCompleted(Enumeration.GetEnumDescription(animationName));
        }

        public void StopLoopAnimation()
        {
            animator.StopLoopAnimation();
        }

        public override void BackToIdle()
        {
            // Returning to idle stops the flipbook, while Enable and Disable only resume and pause
            // it.
            animator.StopAnimation();
        }

        public override void Enable()
        {
            animator.Resume();
        }

        public override void Disable()
        {
            animator.Pause();
        }
    }
    
    public class MechanimTileAnimator : BaseTileAnimator
    {
        #region Properties
        public override Animator Animator => animator;
        #endregion

        #region Fields
        readonly Animator animator;
        /// <summary>
        /// Holds the name of the one animation whose end is being awaited through a state machine
        /// behaviour, or null. Only AddAnimationCompleteHandler sets it, and only for ATTENTION,
        /// WIN, WIN_BONUS_INTRO and WIN_BONUS_OUTRO.
        /// </summary>
        private string _pendingTrigger;
        #endregion
        
        public MechanimTileAnimator(ITileView tileView, Animator animator) {
            this.tileView = tileView;
            this.animator = animator;
        }
        
        /// <summary>
        /// An animation still pending is reported as completed after the triggers are cleared, so
        /// whoever waits on it is released when it is interrupted. The field is cleared before the
        /// call, so that a re-entrant Animate does not report it twice.
        /// </summary>
        private void ResetAllTriggers()
        {
            if (_pendingTrigger != null)
            {
                var animation = _pendingTrigger;
                _pendingTrigger = null;
                // All four handlers are removed whichever one was attached; removing a handler
                // that is not subscribed has no effect.
                UnsubscribeToMechanimEvent<AttentionCompletedMechanimEvent>(OnAttentionAnimationCompleted);
                UnsubscribeToMechanimEvent<WinCompletedMechanimEvent>(OnWinAnimationCompleted);
                UnsubscribeToMechanimEvent<WinBonusIntroCompletedMechanimEvent>(OnWinBonusIntroAnimationCompleted);
                UnsubscribeToMechanimEvent<WinBonusOutroCompletedMechanimEvent>(OnWinBonusOutroAnimationCompleted);
                AnimationUtils.ResetAllTriggers(animator);
                TriggerCompleted(animation);
                return;
            }
            _pendingTrigger = null;
            AnimationUtils.ResetAllTriggers(animator);
        }

        public override void Animate(TileAnimation animationName)
        {
            // Converts the enum to its description string, so both overloads share a single code
            // path.
            Animate(Enumeration.GetEnumDescription(animationName));
        }
        
        /// <summary>
        /// Each call first cancels any pending wait and reports it complete. If the animator is
        /// enabled and has a parameter by this name, the trigger is then set. Otherwise Completed
        /// fires at once, so waiters are not left hanging. For example, calling
        /// Animate("TriggerWin") while TriggerAttention is pending fires Completed for
        /// TriggerAttention, then sets TriggerWin and waits for its exit behaviour.
        /// </summary>
        public override void Animate(string animation)
        {
            ResetAllTriggers();
            if (animator.enabled && AnimationUtils.AnimatorHasParameter(animator, animation))
            {
                // The wait is registered before the trigger is set. For any name other than the
                // four awaited ones, nothing is registered, so an animation such as TriggerIdle
                // never raises Completed.
                AddAnimationCompleteHandler(animation);
                animator.SetTrigger(animation);
            }
            else
            {
                TriggerCompleted(animation);
            }
        }

        public override void ForgetCurrentAnimation() { }

        public override void BackToIdle() {
            // Any pending wait is reported complete, and TriggerStop is set only if the controller
            // defines it. Without it, the triggers are simply cleared.
            ResetAllTriggers();
            if (AnimationUtils.AnimatorHasParameter(animator, TileAnimationId.STOP))
            {
                animator.SetTrigger(TileAnimationId.STOP);
            }
        }

        public override void Enable()
        {
            animator.enabled = true;
        }

        public override void Disable()
        {
            // The pending wait is released first because a disabled animator stops advancing its
            // states and would never reach the exit behaviour.
            ResetAllTriggers();
            animator.enabled = false;
        }

        /// <summary>
        /// Attaches the handler to every behaviour of type T on the controller. If there are none,
        /// it logs a warning and reports the animation complete right away so the caller is not
        /// left waiting.
        /// </summary>
        void SubscribeToMechanimEvent<T>(string animation, Action handler)  where T : MechanimAnimationEvent{
            T[] behaviours = animator.GetBehaviours<T>();
            if (behaviours.Length > 0) {
                foreach (var behaviour in behaviours)
                {
                    behaviour.OnExited += handler;
                }
            } else {
                Log.WARNING("{0} animator does not contain a {1}", this, typeof(T));
                TriggerCompleted(animation);
            }
        }

        /// <summary>
        /// Mirrors SubscribeToMechanimEvent but logs nothing: when no behaviours exist there is
        /// nothing to detach.
        /// </summary>
        void UnsubscribeToMechanimEvent<T>(Action handler)  where T : MechanimAnimationEvent{
            T[] behaviours = animator.GetBehaviours<T>();
            if (behaviours.Length > 0) {
                foreach (var behaviour in behaviours)
                {
                    behaviour.OnExited -= handler;
                }
            }
        }

        /// <summary>
        /// Each of the four awaited names is paired with its own behaviour type and handler. Any
        /// other name passes through without a wait.
        /// </summary>
        void AddAnimationCompleteHandler(string animation)
        {
            if (animation == TileAnimationId.ATTENTION)
            {
                SubscribeToMechanimEvent<AttentionCompletedMechanimEvent>(animation, OnAttentionAnimationCompleted);
                _pendingTrigger = animation;
            }
            else if (animation == TileAnimationId.WIN)
            {
                SubscribeToMechanimEvent<WinCompletedMechanimEvent>(animation, OnWinAnimationCompleted);
                _pendingTrigger = animation;
            }
            else if (animation == TileAnimationId.WIN_BONUS_INTRO)
            {
                SubscribeToMechanimEvent<WinBonusIntroCompletedMechanimEvent>(animation, OnWinBonusIntroAnimationCompleted);
                _pendingTrigger = animation;
            }
            else if (animation == TileAnimationId.WIN_BONUS_OUTRO)
            {
                SubscribeToMechanimEvent<WinBonusOutroCompletedMechanimEvent>(animation, OnWinBonusOutroAnimationCompleted);
                _pendingTrigger = animation;
            }
        }

        /// <summary>
        /// Each completion handler clears the pending name before raising Completed, so a listener
        /// that calls Animate again does not see this animation reported a second time. It then
        /// detaches only its own handler.
        /// </summary>
        void OnWinAnimationCompleted()
        {
            _pendingTrigger = null;
            UnsubscribeToMechanimEvent<WinCompletedMechanimEvent>(OnWinAnimationCompleted);
            TriggerCompleted(TileAnimationId.WIN);
        }
        void OnAttentionAnimationCompleted()
        {
            _pendingTrigger = null;
            UnsubscribeToMechanimEvent<AttentionCompletedMechanimEvent>(OnAttentionAnimationCompleted);
            TriggerCompleted(TileAnimationId.ATTENTION);
        }
        void OnWinBonusIntroAnimationCompleted()
        {
            _pendingTrigger = null;
            UnsubscribeToMechanimEvent<WinBonusIntroCompletedMechanimEvent>(OnWinBonusIntroAnimationCompleted);
            TriggerCompleted(TileAnimationId.WIN_BONUS_INTRO);
        }
        void OnWinBonusOutroAnimationCompleted()
        {
            _pendingTrigger = null;
            UnsubscribeToMechanimEvent<WinBonusOutroCompletedMechanimEvent>(OnWinBonusOutroAnimationCompleted);
            TriggerCompleted(TileAnimationId.WIN_BONUS_OUTRO);
        }
    }

    #endregion
}
