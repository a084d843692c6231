/*
 * A scene component that registers its reel objects with the reels container presentation model
 * once that model is ready, and refreshes them when a tile set is selected. Registration sends the
 * tile config first, then each reel's config, world position and tile factory callback, and
 * finally signals that all reels are in. In the editor it draws gizmos for each reel's bounds,
 * tile dividers and stop target line, and after registration it also draws the grid position of
 * each tile.
 */
using Raltero.Slots.Audio;
using Raltero.Slots.Debug;
using Raltero.Slots.Logging;
using Raltero.Slots.Reels.Models;
using Raltero.Slots.Tiles.Data;
using Raltero.Slots.Tiles.Factories;
using System;
using UnityEngine;
using Zenject;

namespace Raltero.Slots.Reels.Views
{
    public class ReelContainerView : MonoBehaviour
    {
        public TileConfigVO config;
        /// <summary>
        /// Every element is expected to carry a ReelView component, which each loop below fetches.
        /// </summary>
        [SerializeField] private GameObject[] reels;

        private ITilesGridInfoModel tilesGridInfoModel;
        private IReelsContainerPM reelContainerPresentationModel;
        private ITileSetSelector tileSetSelector;
        /// <summary>
        /// Set when registration finishes; gizmo drawing checks it before querying tile positions.
        /// </summary>
        public bool alreadyRegistered;
        [Inject]
        public void Init(ITilesGridInfoModel tilesGridInfoModel, 
            IReelsContainerPM reelContainerPresentationModel,
            IAudioClipModel audioModel,
            IAudioSources audioSources,
            ITileSetSelector tileSetSelector)
        {
            this.tilesGridInfoModel = tilesGridInfoModel;
            this.reelContainerPresentationModel = reelContainerPresentationModel;
            this.tileSetSelector = tileSetSelector;
            // Registers right away if the model is already ready, otherwise waits for its event,
            // so the model and this view may become ready in either order.
            if (reelContainerPresentationModel.IsReadyToRegister)
                OnReadyToRegister();
            else
                this.reelContainerPresentationModel.ReadyToRegister += OnReadyToRegister;

            this.tileSetSelector.OnSelectedTileSet += RefreshReels;
        }

        private void OnReadyToRegister()
        {
            // The tile config goes in before any reel, and NotifyReelsRegistered comes only after
            // every reel has been added.
            reelContainerPresentationModel.RegisterTileConfig(config);
            foreach (var reelContainer in reels)
            {
                var reel = reelContainer.GetComponent<ReelView>();

                reel.SetTileHeight(config.TileHeight);
                

                var reelVO = reel.config;
                reelContainerPresentationModel.RegisterReel(reelVO, reel.transform.position, reel.InstantiateTile);
            }
            reelContainerPresentationModel.NotifyReelsRegistered();
            alreadyRegistered = true;
        }

        /// <summary>
        /// Re-applies tile height and refreshes the reels that are already registered, rather than
        /// registering them again.
        /// </summary>
        private void RefreshReels()
        {
            foreach (var reelContainer in reels)
            {
                var reel = reelContainer.GetComponent<ReelView>();
                reel.SetTileHeight(config.TileHeight);
                var reelVO = reel.config;
                reelContainerPresentationModel.RefreshReel(reelVO);
            }
        }
        /// <summary>
        /// Also logs each tile's grid and world position every time gizmos are drawn.
        /// </summary>
        private void DrawCoordinatesGizmos(ReelView reelView)
        {
            for (int i = 0; i < reelView.config.TilesCount; i++)
            {
                var coords = new Vector2(reelView.config.Index, i);
                var position = tilesGridInfoModel.GetTileWorldPosition(coords);
                Log.INFO($"Grid Position: {coords} World: {position}");

                Gizmos.DrawSphere(new Vector3(position.x, position.y, reelView.transform.position.z), 0.5f);
            }
        }

        private void OnDrawGizmos()
        {
            foreach (var reelContainer in reels)
            {
                var reelView = reelContainer.GetComponent<ReelView>();
                

                // The rect starts one tile below the reel's position and has a negative height, so
                // it extends downward: with y 10, tile height 2 and 3 tiles, yMin is 8 and the far
                // edge is at 2.
                var rect = new Rect(
                    reelView.transform.position.x - config.TileWidth / 2f,
                    reelView.transform.position.y - config.TileHeight,
                    config.TileWidth,
                    -reelView.config.TilesCount * config.TileHeight
                    );
                Gizmos.color = Color.red;
                GizmoUtils.drawRect(rect);

                Gizmos.color = new Color(1f, 0f, 0f, 0.51764705882f);
                var yOffset = -config.TileHeight;
                // The dividers fall between tiles, so 3 tiles give 2 lines, which in the example
                // above are at 6 and 4.
                for (int i = 1; i < reelView.config.TilesCount; i++)
                {
                    Gizmos.DrawLine(new Vector3(rect.xMin, rect.yMin + yOffset, 0), new Vector3(rect.xMax, rect.yMin + yOffset, 0));
                    yOffset -= config.TileHeight;
                }

                Gizmos.color = new Color(0.06666667f, 1, 0f, 0.51764705882f);

                // The stop target sits ReelStopTargetOffset tiles plus half a tile below yMin,
                // which is the centre of that tile row; an offset of 1 with tile height 2 puts it
                // at 8 - 3 = 5.
                yOffset = reelView.config.ReelStopTargetOffset * config.TileHeight + config.TileHeight / 2f;
                Gizmos.DrawLine(new Vector3(rect.xMin, rect.yMin - yOffset, 0f), new Vector3(rect.xMax, rect.yMin - yOffset, 0));

                // Tile positions are only queried after Init has run and the reels are registered.
                if (tilesGridInfoModel != null && alreadyRegistered)
                    DrawCoordinatesGizmos(reelView);
            }
        }
    }
}
