/*
 * Plays a tile animation on every visible stopped tile that carries a given symbol ID, optionally
 * with highlights and a dark overlay, through the tile highlight presenter. Both the tiles and
 * their coordinates are looked up by symbol ID on the visible stopped tiles model. When tiles are
 * found, the task hands its Complete callback to the presenter and finishes when the presenter
 * invokes it. With no tiles it completes at once.
 */
using System.Collections.Generic;
using Raltero.Slots.GameStates.SerializableConfig;
using Raltero.Slots.Reels.Models;
using Raltero.Slots.Sequences;
using Raltero.Slots.Tiles;
using Raltero.Slots.Tiles.Factories;
using Raltero.Slots.WinPresentation.Features.WinLines;

namespace Raltero.Slots.Reels.Tasks
{
    [SPKTask("AnimateAllSymbolsWithID")]
    [SPKParameter("Symbol ID", typeof(string), Index = 0)]
    [SPKParameter("Tile animation", typeof(TileAnimation), Index = 1)]
    [SPKParameter("With highlights", typeof(bool), Index = 2)]
    [SPKParameter("With dark overlay", typeof(bool), Index = 3)]
    [SPKParameter("Fire and forget", typeof(bool), Index = 4)]

    public class AnimateAllSymbolsWithIDTask : AbstractTask
    {
        private readonly string _symbolID;

        private readonly TileAnimation _tileAnimation;

        private readonly bool _withHighlights;

        private readonly bool _withDarkOverlay;

        private readonly bool _fireAndForget;

        private readonly ITileHighlightPresenter _tileHighlightPresenter;
        
        private readonly IVisibleStoppedTilesModel _visibleStoppedTilesModel;

        public AnimateAllSymbolsWithIDTask(string symbolID,
            TileAnimation tileAnimation,
            bool withHighlights,
            bool withDarkOverlay,
            bool fireAndForget,
            ITileHighlightPresenter tileHighlightPresenter,
            IVisibleStoppedTilesModel visibleStoppedTilesModel)
        {
            _symbolID = symbolID;
            _tileAnimation = tileAnimation;
            _withHighlights = withHighlights;
            _withDarkOverlay = withDarkOverlay;
            _fireAndForget = fireAndForget;
            _tileHighlightPresenter = tileHighlightPresenter;
            _visibleStoppedTilesModel = visibleStoppedTilesModel;
        }

        public override void Execute()
        {
            List<ITileView> tileViews = _visibleStoppedTilesModel.GetTilesWithSymbolID(_symbolID);

            // Null and empty both mean no matching symbol is on screen. Completing right away
            // keeps the sequence from waiting on a presenter that was never started.
            if (tileViews != null && tileViews.Count > 0)
            {
                // The config carries grid coordinates rather than the tile views. The
                // fire-and-forget flag is set through the object initialiser, and the presenter
                // decides when to invoke Complete under it.
                TileHighlightConfigVO vo = new TileHighlightConfigVO
                (
                    _visibleStoppedTilesModel.GetCoordsForTilesWithSymbolID(_symbolID).ToArray(),
                    _tileAnimation,
                    _withHighlights,
                    _withDarkOverlay
                )
                {
                    fireAndForget = _fireAndForget
                };

                _tileHighlightPresenter.Start(vo, Complete);
            }
            else
            {
                Complete();
            }
        }
    }
}
