/*
 * Switches a tile's visuals between an idle object and flipbook renderers chosen by TileAnimation
 * key. Awake builds the lookup and shows only the idle object. Animate plays one flipbook once and
 * raises Completed with its key. LoopAnimation replays a flipbook until it is stopped or replaced.
 * At most one flipbook is current; starting another first stops the previous one and detaches its
 * handlers.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Raltero.Slots.Tiles.Factories;
using UnityEngine;

namespace Raltero.Slots.Rendering
{
    public class FlipBookAnimator :MonoBehaviour
    {
        [SerializeField]
        private GameObject Idle;

        [Serializable]
        private class FlipbookPair
        {
            [SerializeField]
            public TileAnimation ID;

            [SerializeField]
            public FlipBookRenderer animation;
        }

        [SerializeField]
        private List<FlipbookPair> animations;

        /// <summary>
        /// Raised with the key when a one-shot finishes, or at once when the key has no flipbook.
        /// </summary>
        public event System.Action<TileAnimation> Completed;

        private Dictionary<TileAnimation, FlipbookPair> keyToFlipBook;
        private Dictionary<FlipBookRenderer, FlipbookPair> flipBookToKey;

        /// <summary>
        /// Null means the idle object is showing and nothing is playing.
        /// </summary>
        private FlipbookPair currentAnimation;

        void Awake()
        {
            // ToDictionary throws ArgumentException on duplicates, so each ID and each renderer
            // may appear only once in the list.
            keyToFlipBook = animations.ToDictionary(p => p.ID);
            flipBookToKey = animations.ToDictionary(p => p.animation);

            currentAnimation = null;

            Idle.SetActive(true);
            animations.ForEach(fbp => {
                fbp.animation.gameObject.SetActive(false);
            });
        }

        void OnDestroy()
        {
            // Drops all subscribers so none are held after destruction.
            Completed = null;
            keyToFlipBook.Clear();
            flipBookToKey.Clear();
        }

        public void Animate(TileAnimation animationName)
        {
            // Clears the previous animation and its handlers first, so a renderer never collects
            // duplicate subscriptions.
            StopAnimation();

            FlipbookPair pair;
            if (keyToFlipBook.TryGetValue(animationName, out pair))
            {
                Idle.SetActive(false);

                currentAnimation = pair;

                pair.animation.Reset();
                pair.animation.gameObject.SetActive(true);
                // Subscribed before PlayOnce, so a completion raised during the call is still
                // caught.
                pair.animation.Completed += OnAnimationCompleted;
                pair.animation.PlayOnce(true);
            }
            else
            {
                // An unknown key plays nothing; the idle object stays visible and callers still
                // get a completion right away.
                Completed?.Invoke(animationName);
            }
        }

        public void StopAnimation()
        {
            if (currentAnimation != null)
            {
                Idle.SetActive(true);
                currentAnimation.animation.gameObject.SetActive(false);
                currentAnimation.animation.Stop();
                currentAnimation.animation.Completed -= OnAnimationCompleted;
                // Both handlers are removed because the current renderer may have been started by
                // either Animate or LoopAnimation.
                currentAnimation.animation.Completed -= OnLoopCompleted;
                currentAnimation = null;
            }
        }

        public void OnAnimationCompleted(FlipBookRenderer animation)
        {
            // Relies on currentAnimation being set; a loop started by LoopAnimation subscribes
            // OnLoopCompleted instead, so it does not arrive here.
            var animationName = currentAnimation.ID;
            // Cleared before Completed is raised, so a listener that calls Animate starts from a
            // clean state.
            animation.Completed -= OnAnimationCompleted;

            Idle.SetActive(true);
            animation.gameObject.SetActive(false);

            currentAnimation = null;
            Completed?.Invoke(animationName);
        }

        /// <summary>
        /// Looping replays the flipbook each time it completes, raises no Completed and runs until
        /// StopLoopAnimation or another animation replaces it.
        /// </summary>
        public void LoopAnimation(TileAnimation animationName)
        {
            // Clears whatever is current, whether it was a loop or a one-shot.
            StopLoopAnimation();
            FlipbookPair pair;
            if (keyToFlipBook.TryGetValue(animationName, out pair))
            {
                Idle.SetActive(false);

                currentAnimation = pair;
                pair.animation.Reset();
                pair.animation.gameObject.SetActive(true);
                pair.animation.loop = true;
                pair.animation.Completed += OnLoopCompleted;
                pair.animation.PlayOnce(true);
            }
        }

        private void OnLoopCompleted(FlipBookRenderer animation)
        {
            // Restarts the same renderer each time it finishes.
            animation.PlayOnce(true);
        }

        public void StopLoopAnimation()
        {
            if (currentAnimation != null)
            {
                // Resets the flag so the renderer is not left looping when Animate reuses it.
                currentAnimation.animation.loop = false;
                currentAnimation.animation.Completed -= OnAnimationCompleted;
                currentAnimation.animation.Completed -= OnLoopCompleted;
                Idle.SetActive(true);
                currentAnimation.animation.gameObject.SetActive(false);
                currentAnimation = null;
            }
        }

        /// <summary>
        /// Pause and Resume do nothing when nothing is current.
        /// </summary>
        public void Pause () {
            if (currentAnimation != null) {
                currentAnimation.animation.Paused = true;
            }
        }

        public void Resume () {
            if (currentAnimation != null) {
                currentAnimation.animation.Paused = false;
            }
        }
    }
}
