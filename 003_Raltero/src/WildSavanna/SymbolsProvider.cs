/*
 * Scene component that supplies blurred symbols. It returns the public serialized list as-is for
 * all symbols. For a single reel, it collects the BlurredSymbol components found under that reel's
 * view.
 */
using System;
using System.Collections.Generic;
using Raltero.Slots.Reels.Views;
using UnityEngine;

namespace WildSavanna
{
    public class SymbolsProvider : MonoBehaviour, ISymbolsProvider
    {
        [SerializeField]
        private ReelView[] _reels;

        public List<BlurredSymbol> symbolsList = new List<BlurredSymbol>();
        public bool BlurOn { get; set; }

        public List<BlurredSymbol> GetAllSymbols()
        {
            return symbolsList;
        }

        public List<BlurredSymbol> GetSymbolsOnReel(int reelIndex)
        {
            if (reelIndex < 0 || reelIndex >= _reels.Length)
            {
                throw new ArgumentOutOfRangeException("Can't find reel: " + reelIndex);
            }

            // A new list is built on each call from the reel view's active descendants.
            var symbols = new List<BlurredSymbol>();
            _reels[reelIndex].GetComponentsInChildren(symbols);
            return symbols;
        }
    }
}
