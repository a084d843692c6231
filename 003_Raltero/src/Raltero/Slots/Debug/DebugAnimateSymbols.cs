/*
 * Debug driver that plays a chosen animation on a fixed set of tile views, can return them all to
 * idle, and destroys each tile once its animator reports the animation completed.
 */
using Raltero.Slots.Logging;
using Raltero.Slots.Tiles;
using Raltero.Slots.Tiles.Data;
using Raltero.Slots.Tiles.Factories;
using UnityEngine;
using Zenject;

namespace Raltero.Slots.Debug
{
    public class DebugAnimateSymbols : MonoBehaviour 
    {
        /// <summary>
        /// Twelve empty slots by default; every entry must be assigned, since each loop
        /// dereferences each element.
        /// </summary>
        public TileView[] symbols = new TileView[12];

        public void AnimateWin()
        {
            Animate(TileAnimation.WIN);
        }

        public void StopAnimation()
        {
            foreach (TileView tile in symbols)
            {
                tile.TileAnimator.BackToIdle();
            }
        }

        public void Animate(TileAnimation animationName)
        {
            Log.INFO("Animating");
            foreach (TileView tile in symbols)
            {
                // Each tile is reinitialised with placeholder values before it animates.
                tile.Init(1, new ReelSymbolInfoVO(), "£");
                tile.TileAnimator.Completed += OnAnimationCompleted;
                tile.TileAnimator.Animate(animationName);
            }
        }

        /// <summary>
        /// The event passes the interface, so it is cast back to TileView to reach Destroy.
        /// </summary>
        private void OnAnimationCompleted(ITileView tile, string animation)
        {
            ((TileView)tile).Destroy();
        }
    }
}
