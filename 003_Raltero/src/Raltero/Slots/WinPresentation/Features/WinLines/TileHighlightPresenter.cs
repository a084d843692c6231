/*
 * Drives the tile highlight view. Start forwards the config to the view, animates linked tiles,
 * and may show a dark overlay and play a sound, while Stop stops the view. The view assigns itself
 * to View during its own injection, so Start and Stop rely on that having happened first.
 */
using Raltero.Slots.Audio;
using Raltero.Slots.Reels.Models;
using Raltero.Slots.Tiles;
using Raltero.Slots.WinPresentation.Features.WinLines.LinkedTiles;
using UnityEngine;
using Zenject;

namespace Raltero.Slots.WinPresentation.Features.WinLines
{
    public class TileHighlightPresenter : ITileHighlightPresenter
    {
        // ReSharper disable once UnusedAutoPropertyAccessor.Local
        public TileHighlightView View { private get; set; }

        private IAudioSources _audioSources;
        private ILinkedTilesModel _linkedTilesModel;
        private ITilesGridInfoModel _tilesGridInfoModel;
        private IVisibleStoppedTilesModel _visibleStoppedTilesModel;

        [Inject]
        public void Init(
            IAudioSources audioSources,
            ILinkedTilesModel linkedTilesModel)
        {
            _audioSources = audioSources;
            _linkedTilesModel = linkedTilesModel;
        }

        public void Start(TileHighlightConfigVO config, global::System.Action onComplete)
        {
            // With no coordinates there is nothing to animate, so completion is reported at once
            // and the view is not touched.
            if (config.Coords.Length < 1)
            {
                onComplete();
                onComplete = () => { };
                return;
            }

            // Fire-and-forget reports completion before animating and hands the view a no-op
            // callback, so the caller does not wait for the animation.
            if (config.fireAndForget)
            {
                onComplete();
                onComplete = () => { };
            }

            View.Animate(config, onComplete);
            var linkedTiles = _linkedTilesModel.GetTilesForCoords(config.Coords);
            if (linkedTiles.Count > 0)
            {
                View.AnimateLinkedTiles(linkedTiles, config.Animation);
            }

            if (config.HasDarkOverlay)
            {
                View.ShowDarkOverlay(config.Coords);
            }

            if (config.Audio != null)
            {
                _audioSources.SoundEffects.PlayOneShot(config.Audio);
            }
        }

        public void Stop()
        {
            View.Stop();
        }
    }
}
