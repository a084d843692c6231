/*
 * A pooled reel tile keeps its vertical place in tile units. Position converts between that value
 * and the local y coordinate, and turns the animator on or off depending on whether the tile lies
 * inside the reel window. Remove raises both removal events and then asks the pool to take the
 * tile back. Reset detaches the tile and silences it for reuse, and Destroy drops every subscriber
 * before destroying the object.
 */
using System;
using Raltero.Slots.Debug;
using Raltero.Slots.Tiles;
using Raltero.Slots.Tiles.Data;
using Raltero.Slots.Tiles.Factories;
using Raltero.Slots.Tiles.Overrides;
using UnityEngine;
using Object = UnityEngine.Object;

namespace Diamond
{
    public interface IDiamondTileView : ITileView
    {
        int ReelTileCount { get; set; }
        /// <summary>
        /// Hides the base OnRemove with an event that passes the Diamond tile type, and the class
        /// raises both events.
        /// </summary>
        new event Action<IDiamondTileView> OnRemove;
    }
    
    
    public class DiamondTileView : MonoBehaviour, IDiamondTileView, IPoolabe<DiamondTileView>
    {
        public event Action<IDiamondTileView> OnRemove;
        private event Action<ITileView> onRemoveTileView;
        /// <summary>
        /// The explicit implementation sends ITileView subscribers to a separate private event, so
        /// handlers typed on either interface are kept apart.
        /// </summary>
        event Action<ITileView> ITileView.OnRemove
        {
            add => onRemoveTileView += value;
            remove => onRemoveTileView -= value;
        }
        protected ITileAnimator animator;
        public int indexInReel;
        public float positionOffset;

        public int Index
        {
            get => index;
            private set => index = value;
        }

        public int index;
        public string SymbolId { get; private set; }
        public ReelSymbolInfoVO Info { get; private set; }
        public float tileHeight;

        public int ReelTileCount { get; set; }

        #region ITile:trackable properties

        public ITileAnimator TileAnimator => animator;

        public float Position
        {
            // p = (y + centerOffset + positionOffset) / tileHeight. With tileHeight 2,
            // HeightMultiplier 1 and an offset of 0, a local y of -3 gives (-3 + 1) / 2 = -1.
            get => ((transform.localPosition.y + CenterOffset() + positionOffset) / tileHeight);
            set
            {
                var pos = transform.localPosition;
				// Inverse of the getter, so setting -1 with the same values puts y back at -3.
				pos.y = ((value * tileHeight) - CenterOffset() - positionOffset);
				transform.localPosition = pos;
				// Oversized tiles always stay visible. Other tiles are visible while
				// -(ReelTileCount + 1) < p and p - HeightMultiplier + 1 < 0, so with 3 tiles per
				// reel and a height of 1 the visible range is -4 < p < 0.
				var visible = Info.Oversized || (Position > -(ReelTileCount+1) && (Position - Info.HeightMultiplier + 1f) < 0);
				Visible(visible);
             }
        }

        public Vector2 GlobalPosition => transform.position;

        #endregion

        #region Public Methods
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

        /// <summary>
        /// The animator is created on the first enable and reused after that, and Visible depends
        /// on it existing.
        /// </summary>
        private void OnEnable()
        {
            if(animator == null)
                animator = BaseTileAnimator.CreateAnimator(gameObject);

            animator.Enable();
        }

        public void Visible(bool visible)
        {
            if(visible)
                animator.Enable();
            else
                animator.Disable();
        }

        public void VisibleChild(bool visible)
        {
            transform.gameObject.SetActive(false);
        }

        private float CenterOffset()
        {
            return (tileHeight * Info.HeightMultiplier) / 2;
        }

        public void SetTileHeight(float tileHeight)
        {
            this.tileHeight = tileHeight;
        }

        private float GetPositionOffset()
        {
            return tileHeight / 2;
        }
        
        private float TilesToScreen(float tilePosition)
        {
            return (tilePosition - (Info.HeightMultiplier / 2)) * tileHeight;
        }

        private float ScreenToTiles(float screenPosition)
        {
            return (screenPosition / tileHeight) + (Info.HeightMultiplier / 2);
        }

        #endregion

        public DiamondTileView GetValue()
        {
            return this;
        }
        
        
        #region IPoolable
        public event Action<IPoolabe<DiamondTileView>> ReturnToPoolRequested;


        /// <summary>
        /// Removal listeners of both event types run before the pool request.
        /// </summary>
        public void Remove()
        {
            OnRemove?.Invoke(this);
            onRemoveTileView?.Invoke(this);
            ReturnToPoolRequested?.Invoke(this);
        }
        public void Reset()
        {
            // Unparenting means the pooled tile no longer follows its old reel's transform.
            gameObject.transform.parent = null;

            if (animator != null)
            {
                animator.Reset();
                animator.Disable();
            }
        }

        public void Destroy()
        {
            OnRemove = null;
            onRemoveTileView = null;
            ReturnToPoolRequested = null;
            Object.Destroy(gameObject);
        }
        #endregion
        
        private void OnDrawGizmos()
        {
            var screenPosition = transform.position;
			screenPosition.y -= (Info.HeightMultiplier - 1) * tileHeight;
			screenPosition.y += (tileHeight * 0.5f);
			
			GizmoUtils.drawString("#" + indexInReel + " P" + Position + " M" + Index, screenPosition, Color.black);
			
			// Tiles with a Position below -5 or above 0 get a translucent red marker in the scene
			// view.
			if (Position < -5 || Position > 0)
			{
				Gizmos.color = new Color(1, 0, 0, 0.3882353f);
				Gizmos.DrawSphere(transform.position, 0.2f);
			}
        }
    }
}
