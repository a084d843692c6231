/*
 * A sequence task that asks the data provider for a super stack and, if one is found, shows it. It
 * plays the stack's clip on an audio source, spawns one tile from the stack's prefab, and runs the
 * configured tile animation on it. The tile is centred over the reels the stack spans and raised
 * above the reel tiles in z. The task ends when that animation completes or the win sequence is
 * skipped, whichever comes first. Both paths go through ClearAndComplete, which removes the
 * handlers, destroys the tile and stops the audio. With no provider or no stack, the task
 * completes at once without subscribing to anything.
 */
using Raltero.Slots.Audio;
using Raltero.Slots.GameStates.SerializableConfig;
using Raltero.Slots.Reels.Models;
using Raltero.Slots.Sequences;
using Raltero.Slots.Tiles;
using Raltero.Slots.Tiles.Data;
using Raltero.Slots.Tiles.Factories;
using Raltero.Slots.WinSequence;
using Raltero.Slots.WinSequence.Skip;
using UnityEngine;

namespace Raltero.Slots.WinPresentation.Features.SuperStacks
{
    /// <summary>
    /// The two declared parameters, indexed 0 and 1, line up with the constructor's first two
    /// arguments, zAboveReel and tileAnimation.
    /// </summary>
    [SPKTask("ShowSuperStacks")]
    [SPKParameter("Z pos above reel", typeof(float), Index = 0)]
    [SPKParameter("Tile animation", typeof(TileAnimation), Index = 1)]
    public class ShowSuperStacksTask : AbstractTask
    {
        #region Fields

        private readonly ISuperStacksDataProvider _superStacksDataProvider;
        private readonly ITilesGridInfoModel _tilesGridInfoModel;
        private readonly IWinSequenceModel _winSequenceModel;
        private readonly IVisibleStoppedTilesModel _visibleStoppedTilesModel;
        private readonly IAudioSource _audioSource;

        private readonly float _zAboveReel;
        private readonly TileAnimation _tileAnimation;
        /// <summary>
        /// The spawned tile, kept so ClearAndComplete can detach its handler and destroy it; null
        /// before Execute builds it and again after clearing, so a later clear skips destruction.
        /// </summary>
        private TileView _tileView;

        #endregion

        #region Constructors

        public ShowSuperStacksTask(float zAboveReel, TileAnimation tileAnimation, ISuperStacksDataProvider superStacksDataProvider,
            IWinSequenceModel winSequenceModel,
            ITilesGridInfoModel tilesGridInfoModel,
            IVisibleStoppedTilesModel visibleStoppedTilesModel,
            IAudioSources audioSources)
        {
            _zAboveReel = zAboveReel;
            _tileAnimation = tileAnimation;
            _superStacksDataProvider = superStacksDataProvider;
            _winSequenceModel = winSequenceModel;
            _tilesGridInfoModel = tilesGridInfoModel;
            _visibleStoppedTilesModel = visibleStoppedTilesModel;
            // One audio source is fetched here and reused by Execute to play and by
            // ClearAndComplete to stop.
            _audioSource = audioSources.GetIndependentAudioSource();
        }

        #endregion

        #region AbstractTask

        public override void Execute()
        {
            // Nothing has been subscribed yet on these early exits, so completing directly leaves
            // nothing to undo.
            if (_superStacksDataProvider == null)
            {
                Complete();
                return;
            }

            if (!_superStacksDataProvider.TryGetSuperStackInfo(out SuperStackInfo info))
            {
                Complete();
                return;
            }

            // The skip handler is added only once a stack is known to exist, which keeps it paired
            // with the removal in ClearAndComplete.
            _winSequenceModel.SkipEvent += OnSkipWinSequence;

            // The clip is optional, but ClearAndComplete stops the source either way.
            if (info.AudioClip != null)
            {
                _audioSource.clip = info.AudioClip;
                _audioSource.Play();
            }

            _tileView = CreateSuperStackTile(info);
            // The handler is attached before Animate so it is already in place when the animation
            // starts.
            _tileView.TileAnimator.Completed += TileAnimator_Completed;
            _tileView.TileAnimator.Animate(_tileAnimation);
        }

        #endregion

        #region Private

        private TileView CreateSuperStackTile(SuperStackInfo superStack)
        {
            // The prefab must carry a ReelSymbolInfo component, because its info is read straight
            // away and passed to Init with the stack's symbol id.
            TileView tileView = Object.Instantiate(superStack.Prefab).AddComponent<TileView>();
            tileView.Init(-1, tileView.gameObject.GetComponent<ReelSymbolInfo>().info, superStack.SymbolId);
            tileView.gameObject.SetActive(true);
            tileView.gameObject.name += "_SUPER_STACK";
            tileView.SetTileHeight(_tilesGridInfoModel.GetTileHeight());

            // Centre from opposite corners: row 0 of the first spanned reel and the last row of
            // the last spanned reel. For example, start 1, count 3 and 3 rows on reel 0 give grid
            // points (1,0) and (3,2), and the tile sits at the midpoint of their world positions.
            // The row count is taken from reel 0 for every reel.
            Vector2 tilePosition = _tilesGridInfoModel.GetTileWorldPosition(new Vector2(superStack.ReelIndexStart, 0));
            Vector2 tilePosition2 = _tilesGridInfoModel.GetTileWorldPosition(new Vector2(superStack.ReelIndexStart + superStack.ReelCount - 1, _tilesGridInfoModel.GetReelTilesCount(0) - 1));
            Vector2 posXy = (tilePosition + tilePosition2) * 0.5f;
            // Depth comes from the first visible stopped tile on reel 0, which must be a
            // MonoBehaviour for the cast, plus the configured offset above the reel.
            float posZ = ((MonoBehaviour)_visibleStoppedTilesModel.GetTilesOnReel(0)[0]).transform.position.z + _zAboveReel;

            tileView.transform.localScale = Vector3.one;
            tileView.transform.position = new Vector3(posXy.x, posXy.y, posZ);

            return tileView;
        }

        private void TileAnimator_Completed(ITileView tile, string animation)
        {
            // Completions of other animations on the same tile are ignored; only the configured
            // one ends the task.
            if (TileAnimationId.GetEnum(animation) == _tileAnimation)
            {
                ClearAndComplete();
            }
        }

        /// <summary>
        /// A skip ends the task straight away, whatever the state of the animation.
        /// </summary>
        private void OnSkipWinSequence(SkipWinSequenceBehaviour skipWinSequenceBehaviour)
        {
            ClearAndComplete();
        }

        /// <summary>
        /// Both handlers are removed here, so whichever of skip or animation completion arrives
        /// first is the only one that reaches Complete.
        /// </summary>
        private void ClearAndComplete()
        {
            if (_tileView != null)
            {
                _tileView.TileAnimator.Completed -= TileAnimator_Completed;
                Object.Destroy(_tileView.gameObject);
                _tileView = null;
            }

            _audioSource.Stop();
            _winSequenceModel.SkipEvent -= OnSkipWinSequence;

            Complete();
        }

        #endregion
    }
}
