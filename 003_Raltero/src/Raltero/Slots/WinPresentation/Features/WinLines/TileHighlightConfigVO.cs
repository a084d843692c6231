using Raltero.Slots.Tiles.Factories;
using UnityEngine;

namespace Raltero.Slots.WinPresentation.Features.WinLines
{
    /// <summary>
    /// What one tile highlight shows: the tile coordinates, the animation to play on them, whether the
    /// dark overlay goes behind them and an optional clip to play with it.
    /// </summary>
    public class TileHighlightConfigVO
    {
        private readonly Vector2[] _coords;
        private readonly TileAnimation _animation;
        private readonly bool _hasDarkOverlay;
        private readonly bool _highlightTiles;
        private readonly AudioClip _audio;

        /// <summary>
        /// When set, the highlight reports completion at once instead of waiting for the tile animations.
        /// </summary>
        public bool fireAndForget;

        public TileHighlightConfigVO(Vector2[] coords, TileAnimation animation, bool hasDarkOverlay = false, bool highlightTiles = true, AudioClip audio = null)
        {
            _coords = coords;
            _animation = animation;
            _hasDarkOverlay = hasDarkOverlay;
            _highlightTiles = highlightTiles;
            _audio = audio;
        }

        public Vector2[] Coords => _coords;

        public TileAnimation Animation => _animation;

        public bool HasDarkOverlay => _hasDarkOverlay;

        public bool HighlightTiles => _highlightTiles;

        public AudioClip Audio => _audio;
    }
}
