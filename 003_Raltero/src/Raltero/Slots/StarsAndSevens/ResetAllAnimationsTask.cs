/*
 * Sequence task that hides the animation children of every visible stopped tile and then
 * completes. For each reel it walks that reel's tiles and, for tiles whose animator exists,
 * deactivates each direct child whose name contains "Anim".
 */
namespace Raltero.Slots.StarsAndSevens
{
	using System;
	using Raltero.Slots.GameStates.SerializableConfig;
    using Reels.Models;
    using Sequences;
    using Tiles;
    using UnityEngine;

    [SPKTask("ResetAllAnimations")]
    public class ResetAllAnimationsTask : AbstractTask
    {
        private IVisibleStoppedTilesModel visibleStoppedModel;
        public ResetAllAnimationsTask(IVisibleStoppedTilesModel inVisibleTilesModel)
        {
            visibleStoppedModel = inVisibleTilesModel;
        }

        public override void Execute()
        {
            for (int reel = 0; reel < visibleStoppedModel.GetNumReels(); reel++)
            { 
                visibleStoppedModel.GetTilesOnReel(reel).ForEach(x =>
                {
                    if (x.TileAnimator.Animator != null)
                    {
                        // Only direct children are visited, and each tile view is cast to TileView
                        // to reach its transform.
                        foreach (Transform child in ((TileView)x).transform)
                        {
                            // Case-sensitive substring match: "IdleAnim" and "AnimFx" both match,
                            // "anim" does not.
                            if (child.name.Contains("Anim"))
                            {
                                child.gameObject.SetActive(false);
                            }
                        }
                    }
                });
            }

            Complete(); 
        }
    }
}
