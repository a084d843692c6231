/*
 * Dims or undims stopped tiles by setting a bool animator parameter, for one coordinate, an array
 * of coordinates, or every tile on every reel. Single and array calls look each tile up by
 * coordinate in the visible stopped tiles model. The all-tiles call gathers tiles reel by reel,
 * from index 0 up to the reel count, then sets the value on each.
 */
using System.Collections.Generic;
using Raltero.Slots.Reels.Models;
using Raltero.Slots.Tiles;
using UnityEngine;

namespace Raltero.Slots.Wof3d.Symbols.Dimming
{
    public class SymbolDimmingPresenter : ISymbolDimmingPresenter
    {
        private readonly IVisibleStoppedTilesModel _visibleStoppedTilesModel;

        public SymbolDimmingPresenter(IVisibleStoppedTilesModel visibleStoppedTilesModel)
        {
            _visibleStoppedTilesModel = visibleStoppedTilesModel;
        }

        public void DimSymbol(Vector2 coords, string parameter, bool value)
        {
            _visibleStoppedTilesModel.GetTileForCoord(coords).TileAnimator.Animator.SetBool(parameter, value);
        }
        
        public void DimSymbols(Vector2[] coords, string parameter, bool value)
        {
            // An empty array changes nothing. Each coordinate goes through the same lookup as a
            // single call.
            foreach (var c in coords)
            {
                DimSymbol(c, parameter, value);
            }
        }
        
        public void DimAllSymbols(string parameter, bool value)
        {
            // Tiles from all reels are collected first, and only then is the parameter set on any
            // of them.
            var tiles = new List<ITileView>();
            for (int j = 0; j < _visibleStoppedTilesModel.GetNumReels(); j++)
            {
                tiles.AddRange(_visibleStoppedTilesModel.GetTilesOnReel(j));
            }
            
            foreach (var tile in tiles)
            {
                tile.TileAnimator.Animator.SetBool(parameter, value);
            }
        }
    }
}
