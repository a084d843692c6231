/*
 * Plays configured tile animations on visible, stopped tiles. Each config names a reel, a symbol
 * combination string and an animation, and AnimateSymbolConfiguration applies one config, chosen
 * by index, to every matching tile on that reel.
 */
using Raltero.Slots.Reels.Models;
using Raltero.Slots.Symbols.AnimationDrivenSymbolAnimator.Data;
using UnityEngine;
using Zenject;

namespace Raltero.Slots.Symbols.AnimationDrivenSymbolAnimator
{
    public class AnimationDrivenSymbolAnimator : MonoBehaviour
    {
        [SerializeField]
        private System.Collections.Generic.List<SymbolAnimatorConfig> configs;
        private IVisibleStoppedTilesModel _visibleStoppedTilesModel;

        [Inject]
        private void Init(IVisibleStoppedTilesModel visibleStoppedTilesModel)
        {
            _visibleStoppedTilesModel = visibleStoppedTilesModel;
        }

        public void AnimateSymbolConfiguration(int configIndex)
        {
            // Only the upper bound is checked; an index past the last config does nothing.
            if (configIndex <= configs.Count - 1)
            {
                SymbolAnimatorConfig config = configs[configIndex];

                // SymbolCombinationParser turns the config string into symbol ids, and each id is
                // looked up separately on config.reelIndex.
                string[] symbolsToAnima = SymbolCombinationParser.GetSymbolsPerCombination(config.symbolIds);

                foreach (string symbolToAnima in symbolsToAnima)
                {
                    foreach (Tiles.ITileView currentTile in _visibleStoppedTilesModel.GetTilesWithSymbolIDOnReel(config.reelIndex, symbolToAnima))
                    {
                        currentTile.TileAnimator.Animate(config.tileAnimation);
                    }
                }
            }
        }
    }
}
