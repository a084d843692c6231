/*
 * Tells whether, and in which row, the free-game symbol landed on the configured reels, reading
 * the current grid from ISpinDataProvider on every query. The constructor sorts the reel list in
 * ascending order. Init must be injected before any query runs.
 */
using System.Collections.Generic;
using Raltero.Slots.Services.Providers;
using Zenject;
using System.Linq;
using Raltero.Slots.Tiles.Factories;

namespace Raltero.Slots.GameFeatures.Attention
{
    public class AttentionAnimationModel : IAttentionAnimationModel
    {
        private ISpinDataProvider _spinDataProvider;
        private List<int> _reels;
        private string _freeGameSymbol;

        public List<int> Reels => _reels;
        
        [Inject]
        public void Init(ISpinDataProvider spinDataProvider)
        {
            _spinDataProvider = spinDataProvider;
        }

        public AttentionAnimationModel(string freeGameSymbol, List<int> reels)
        {
            _freeGameSymbol = freeGameSymbol;
            _reels = reels;
            // Sorts the caller's list in place, and both attention tasks walk it in this ascending
            // order.
            _reels.Sort();
        }

        public bool IsAttentionAnimationNeeded()
        {
            // Attention is needed only if the lowest configured reel shows the symbol; Min throws
            // if the list is empty.
            return GetRowFreeGameSymbol(_reels.Min()) >= 0;
        }


        /// <summary>
        /// Returns the lowest index on that reel holding the symbol, or -1 if it is absent. For
        /// example, reel symbols [A, FG, B] with FG configured give 1.
        /// </summary>
        public int GetRowFreeGameSymbol(int reelIndex)
        {
            var count = GetReelSymbols(reelIndex).Count;
            for (int i = 0; i < count; i++)
            {
                if (GetReelSymbols(reelIndex)[i] == _freeGameSymbol) return i;
            }

            return -1;
        }
        
        private List<string> GetReelSymbols(int reelIndex)
        {
            return _spinDataProvider.GetReelGridSymbols()[reelIndex];
        }
    }
}
