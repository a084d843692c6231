/*
 * Animates a SpriteRenderer by stepping through a sprite array at a fixed frame rate. Awake picks
 * an update routine, looping or one-shot, only when animate is set. Update runs the current
 * routine each frame unless Paused is set or no routine is set. CalculateSpriteIndex subtracts
 * elapsed time and advances one sprite per elapsed frame. The one-shot routine stops and raises
 * Completed at the end, while the loop routine wraps around.
 */
using System;
using UnityEngine;

namespace Raltero.Slots.Rendering
{
    [RequireComponent(typeof(SpriteRenderer))]
    public class FlipBookRenderer : MonoBehaviour {

        public Sprite[] Sprites = new Sprite[0];
        /// <summary>
        /// Read only in Awake to derive frameTime, so changing it later has no effect. A value of 0
        /// makes frameTime infinite.
        /// </summary>
        public float FramesXSecond = 30;
        public bool animate;
        public bool loop;

        private SpriteRenderer spriteRenderer;
        private int spriteIndex;
        private float frameTime;
        private float frameLeft;

        private Action updateFunction;

        private bool resetToFirstFrame;

        public event Action<FlipBookRenderer> Completed;

        public bool Paused { get; set; }
        
        private void Awake()
        {
            spriteRenderer = gameObject.GetComponent<SpriteRenderer>();
            
            frameTime = 1f / FramesXSecond;
            frameLeft = frameTime;

            if (animate)
            {
                if (loop)
                {
                    updateFunction = playLoopUpdate;
                }
                else
                {
                    updateFunction = playOnceUpdate;
                }
            }
        }

        void OnDestroy()
        {
            Completed = null;
        }

        void Update () {
            if (!Paused && updateFunction != null)
            {
                updateFunction();
            }
        }

        /// <summary>
        /// Shows sprite 0 at once, but spriteIndex and frameLeft keep their values; Reset is what
        /// sets them back to the start.
        /// </summary>
        public void PlayOnce(bool resetToFirstFrame = true)
        {
            this.resetToFirstFrame = resetToFirstFrame;
            
            if (Sprites.Length > 0)
            {
                spriteRenderer.sprite = Sprites[0];
            }
            updateFunction = playOnceUpdate;
            Paused = false;
        }

        private void playOnceUpdate()
        {
            bool completed = CalculateSpriteIndex();

            // End reached
            if (completed)
            {
                // resetToFirstFrame picks the frame left on screen at the end, either the first
                // sprite or the last.
                spriteIndex = resetToFirstFrame ? 0 : Sprites.Length - 1;
                spriteRenderer.sprite = Sprites[spriteIndex];
                updateFunction = null;

                Completed?.Invoke(this);
            }
            else
            {
                spriteRenderer.sprite = Sprites[spriteIndex];
            }
        }

        private void playLoopUpdate()
        {
            bool completed = CalculateSpriteIndex();

            // With 10 sprites, an index of 10 wraps back to 0.
            if (completed)
            {
                // Loop. Can handle frame skipping if animation time got too long.
                spriteIndex -= Sprites.Length;
            }

            spriteRenderer.sprite = Sprites[spriteIndex];
		}

		/// <summary>
		/// Advances at most one sprite per call. After a 0.1 s hitch at 30 fps, frameLeft stays
		/// negative, so the following calls each step one sprite until it catches up.
		/// </summary>
		private bool CalculateSpriteIndex()
		{
			frameLeft -= Time.deltaTime;
            if (frameLeft > 0)
            {
                return false;
            }

			frameLeft += frameTime;

            spriteIndex++;
            return (spriteIndex >= Sprites.Length);
		}

        /// <summary>
        /// Moves back to first-frame timing without changing the sprite on screen.
        /// </summary>
        public void Reset()
        {
            spriteIndex = 0;
            frameLeft = frameTime;
        }

        /// <summary>
        /// Shows the first sprite and stops updating without raising Completed.
        /// </summary>
        public void Stop()
        {
            Reset();

            spriteRenderer.sprite = Sprites[spriteIndex];
            updateFunction = null;
        }

    }
}
