/*
 * Keeps a reference to the payline view and forwards hide and show-all requests to it. The view
 * hands itself over through SetHighlightView when it is injected. Hiding also clears the
 * BoolHighlight and DoubleHighlight animator flags on each tile in the highlighted list.
 */
namespace Diamond
{
    using System.Collections.Generic;
    using Raltero.Slots.Reels;
    using Raltero.Slots.Services.SpinService.Data;
    using Raltero.Slots.Tiles;
    using Raltero.Slots.Utils;
    using UnityEngine;
    using Zenject;

    public class DiamondPaylinesHighlightPresenter : IDiamondPaylinesHighlightPresenter
    {
        IDiamondPaylinesHighlightView _paylinesHighlightView;
        /// <summary>
        /// Tiles whose animators get their highlight flags cleared on HideAll.
        /// </summary>
        List<ITileView> _highlightedTiles = new List<ITileView>();

        [Inject]
        public void Init()
        {
        }

        public void SetHighlightView(IDiamondPaylinesHighlightView paylinesHighlightView)
        {
            _paylinesHighlightView = paylinesHighlightView;
        }

        public void HideAll()
        {
            foreach (var tile in _highlightedTiles)
            {
                // Tiles without an Animator are skipped, so only animated tiles are reset.
                if (tile.TileAnimator.Animator != null)
                {
                    tile.TileAnimator.Animator.SetBool("BoolHighlight", false);
                    tile.TileAnimator.Animator.SetBool("DoubleHighlight", false);
                }
            }
            _paylinesHighlightView.HideAll();
        }

        public void ShowAllPaylines()
        {
            _paylinesHighlightView.ShowAllPaylines();
        }
    }

}
