/*
 * Inspector-editable entry for AnimationDrivenSymbolAnimator, holding the reel to search, the
 * symbol combination string to parse and the animation to play.
 */
using Raltero.Slots.Tiles.Factories;
using System;
using UnityEngine;

namespace Raltero.Slots.Symbols.AnimationDrivenSymbolAnimator.Data
{
    [Serializable]
    public class SymbolAnimatorConfig
    {
        [SerializeField]
        public int reelIndex;

        [SerializeField]
        public string symbolIds;

        [SerializeField]
        public TileAnimation tileAnimation;
    }
}
