/*
 * A poolable MonoBehaviour for one symbol on a reel. It converts between a Position in tile units
 * and the transform's local y, and turns the animator on or off according to visibility. Init sets
 * the index, symbol data and ID each time the tile is reused, and OnEnable creates the animator
 * once through BaseTileAnimator.CreateAnimator. Remove notifies OnRemove and then asks the pool to
 * reclaim the tile. Reset detaches the tile and quiets its animator, and Destroy drops all
 * listeners and destroys the GameObject.
 */
using System;
using Raltero.Slots.Debug;
using Raltero.Slots.Tiles.Data;
using Raltero.Slots.Tiles.Factories;
using Raltero.Slots.Tiles.Overrides;
using UnityEngine;
using Object = UnityEngine.Object;

namespace Raltero.Slots.Tiles
{
    public class TileView : MonoBehaviour, ITileView, IPoolabe<TileView>
    {

        public int indexInReel;
        public float positionOffset;
        public int index;
        public float tileHeight;
    
        protected ITileAnimator animator;

        public event Action<ITileView> OnRemove;

        public event Action<IPoolabe<TileView>> ReturnToPoolRequested;

        public int Index {
            get => index;
            private set => index = value;
        }


        public string SymbolId { get; private set; }

        // The Data associated with this particular Tile
        // With this, i can know how tall the tile is and other sorts of data
        public ReelSymbolInfoVO Info { get; private set; }

        public int ReelTileCount { get; set; }

        public ITileAnimator TileAnimator => animator;

        public float Position {
            // The position is (local y + half the tile's own height + positionOffset) /
            // tileHeight. For example, with tileHeight 2, HeightMultiplier 1, positionOffset 0 and
            // y = −3, it is (−3 + 1) / 2 = −1. tileHeight must be non-zero, because float division
            // by zero gives infinity or NaN instead of throwing.
            get => (transform.localPosition.y + CenterOffset() + positionOffset) / tileHeight;
            set
            {
                Vector3 tmpPos = transform.localPosition;
                var rawPosition = (value * tileHeight - CenterOffset() - positionOffset);
                tmpPos.y = rawPosition;
                transform.localPosition = tmpPos;

                // The tile is visible if it is oversized, or if its Position is above
                // −(ReelTileCount + 1) and Position − HeightMultiplier + 1 is below 0. With
                // ReelTileCount 3 and HeightMultiplier 1, that means −4 < Position < 0. Position
                // is read back from the transform that was just written.
                bool isVisible = Info.Oversized || (Position > -(ReelTileCount+1) && Position - Info.HeightMultiplier + 1 < 0);
            
                Visible(isVisible);
            }
        }

        public Vector2 GlobalPosition => transform.position;

        /// <summary>
        /// Position, CenterOffset and OnDrawGizmos all read Info, so Init must run before any of
        /// them.
        /// </summary>
        public void Init(int index, ReelSymbolInfoVO info, string symbolId)
        {
            Index = index;
            indexInReel = index;
            Info = info;
            SymbolId = symbolId;
            if (animator != null)
            {
                animator.Enable();    
            }
        }

        void OnEnable() {
            if (animator == null)
            {
                animator = BaseTileAnimator.CreateAnimator(gameObject);
            }
            animator.Enable();
        }

        public void Visible(bool visible) {
            // The animator is used without a null check, so it must already exist, as OnEnable
            // ensures, before Position is set.
            if (visible) {
                animator.Enable();
            } else {
                animator.Disable();
            }
        }

        private float CenterOffset() {
            return tileHeight * Info.HeightMultiplier / 2;
        }

        public void SetTileHeight(float tileHeight)
        {
            this.tileHeight = tileHeight;
        }

        float GetPositionOffset() {
            return tileHeight / 2;
        }

        float TilesToScreen(float tilePosition)
        {
            return (tilePosition - Info.HeightMultiplier / 2) * tileHeight;
        }

        float ScreenToTiles(float screenPosition)
        {
            return screenPosition / tileHeight + Info.HeightMultiplier / 2;
        }

// Getter Functions:

        public TileView GetValue()
        {
            return this;
        }

// End Getter functions
// IPoolable Functions

        public void Remove() {
            // Listeners hear OnRemove before the pool takes the tile back.
            OnRemove?.Invoke(this);
            ReturnToPoolRequested?.Invoke(this);
        }

        public void Reset() {
            gameObject.transform.parent = null;
            if (animator != null) {
                // BackToIdle reports any pending Mechanim wait as complete, and only then is the
                // animator disabled.
                animator.Reset();
                animator.Disable();
            }
        }

        public void Destroy() {
            OnRemove = null;
            ReturnToPoolRequested = null;
            Object.Destroy(gameObject);
        }

// End IPoolable functions

        void OnDrawGizmos() {
            Vector3 pos = transform.position;
            // The label is moved down by (HeightMultiplier − 1) tile heights and up by half a
            // tile. Tiles with a Position above 0 or below −5 also get a translucent red sphere.
            pos.y -= (Info.HeightMultiplier - 1) * tileHeight;
            pos.y += tileHeight * 0.5f;
            GizmoUtils.drawString("#" + indexInReel  + " P" + this.Position + " M" + this.Index, pos, Color.black);

            if (this.Position > 0 || this.Position < -5)
            {
                Gizmos.color = new Color(1f, 0f, 0f, 0.3882353f);
                Gizmos.DrawSphere(transform.position, 0.2f);
            }
        }
    }
}
