/*
 * Animates copies of chosen tiles flying from their reel positions to a target point while scaling
 * up, then holds them there before restoring the originals. MoveTiles first completes any move in
 * progress, then stores the tiles and callback and starts the coroutine. Complete stops that
 * coroutine, shows the original tiles again, destroys the copies and fires the callback. Copies
 * come from an optionally injected factory keyed by symbol ID, so moving tiles needs that factory
 * to be bound.
 */
using Raltero.Slots.Tiles;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Zenject;

namespace Diamond
{
    public class TilesMoveController : MonoBehaviour
    {
        [SerializeField]
        private float defaultMoveDuration = 1f;
        [SerializeField]
        private float defaultStayDuration = 1f;
        [SerializeField]
        private Transform moveTarget = null;
        [SerializeField]
        private float targetScale = 2f;
        [InjectOptional]
        private IFactory<string, DiamondRevealingScatterView> symbolsFactory = null;

        /// <summary>
        /// tiles and movingTiles are parallel lists: movingTiles[i] is the copy of tiles[i], which
        /// the per-frame interpolation relies on.
        /// </summary>
        private List<ITileView> tiles = new List<ITileView>();
        private List<Transform> movingTiles = new List<Transform>();

        private Action onComplete = null;
        private Coroutine movingTilesCoroutine = null;

        public void MoveTiles(IList<ITileView> tiles, Action onComplete = null, float? moveDuration = null, float? stayDuration = null)
        {
            // Finishing the previous move first shows its tiles again and fires its callback
            // before the new tiles are stored.
            Complete();
            this.tiles.AddRange(tiles);
            this.onComplete = onComplete;
            movingTilesCoroutine = StartCoroutine(DoMovingTiles(
                moveDuration ?? defaultMoveDuration,
                stayDuration ?? defaultStayDuration));
        }

        /// <summary>
        /// stopCoroutine is false when the coroutine finishes by itself, since it is already
        /// ending.
        /// </summary>
        public void Complete(bool stopCoroutine = true)
        {
            if (stopCoroutine && movingTilesCoroutine != null)
            {
                StopCoroutine(movingTilesCoroutine);
            }

            movingTilesCoroutine = null;

            foreach (ITileView tile in tiles)
            {
                tile.Visible(true);
            }

            tiles.Clear();

            foreach (Transform movingTile in movingTiles)
            {
                Destroy(movingTile.gameObject);
            }

            movingTiles.Clear();

            Action callback = onComplete;
            // Cleared before the call, so a callback that starts a new move keeps its own onComplete.
            onComplete = null;
            callback?.Invoke();
        }

        private IEnumerator DoMovingTiles(float moveDuration, float stayDuration)
        {
            foreach (ITileView tile in tiles)
            {
                Transform movingTile = CreateMovingTile(tile.SymbolId);
                // it is essential to set same layer to new tile as all stopped tiles,
                // because tiles on different layers are rendered in random order
                SetLayerRecoursively(movingTile, gameObject.layer);

                movingTile.SetParent(transform);
                movingTile.gameObject.SetActive(true);
                movingTile.position = tile.GlobalPosition;

                movingTiles.Add(movingTile);
            }

            // Only the first copy is bumped one sorting step up, and it is the one left visible at
            // the end.
            MakeTileRenderOnTop(movingTiles[0]);

            // Waiting one frame before hiding the originals lets the copies render first, so no
            // frame shows neither the tile nor its copy.
            yield return null;

            foreach (ITileView tile in tiles)
            {
                tile.Visible(false);
            }

            float timePassed = 0f;

            // Progress is elapsed time over the duration and can pass 1 on the last pass. With a
            // duration of 1 s and 1.02 s elapsed it is 1.02, which Vector3.Lerp and Mathf.Lerp
            // clamp to the target. The start position is read from the tile every frame, so the
            // copy follows the tile if it moves.
            while (timePassed <= moveDuration)
            {
                yield return null;
                timePassed += Time.deltaTime;
                float progress = timePassed / moveDuration;

                for (int i = 0; i < tiles.Count; i++)
                {
                    ITileView tile = tiles[i];
                    Transform movingTile = movingTiles[i];

                    movingTile.position = Vector3.Lerp(tile.GlobalPosition, moveTarget.position, progress);

                    float newScale = Mathf.Lerp(1f, targetScale, progress);
                    movingTile.localScale = new Vector3(newScale, newScale, newScale);
                }
            }

            yield return null;

            // After the loop every copy is snapped exactly to the target position and final scale,
            // removing any shortfall left by the last frame.
            foreach (Transform movingTile in movingTiles)
            {
                movingTile.position = moveTarget.position;
                movingTile.localScale = new Vector3(targetScale, targetScale, targetScale);
            }

            yield return null;

            // only one tile is displayed, others are disabled
            // so they do not appear one after another with tiny delay
            for (int i = 1; i < movingTiles.Count; i++)
            {
                movingTiles[i].gameObject.SetActive(false);
            }

            yield return new WaitForSeconds(stayDuration);

            // Passing false keeps Complete from stopping the coroutine that is calling it.
            Complete(false);
        }

        private Transform CreateMovingTile(string symbolID)
        {
            return symbolsFactory.Create(symbolID).transform;
        }

        private void SetLayerRecoursively(Transform obj, int layer)
        {
            obj.gameObject.layer = layer;

            foreach (Transform child in obj)
            {
                SetLayerRecoursively(child, layer);
            }
        }

        private void MakeTileRenderOnTop(Transform tile)
        {
            foreach (SpriteRenderer spriteRenderer in tile.GetComponentsInChildren<SpriteRenderer>())
            {
                spriteRenderer.sortingOrder = spriteRenderer.sortingOrder + 1;
            }
        }
    }
}
