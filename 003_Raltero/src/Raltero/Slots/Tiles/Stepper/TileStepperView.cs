/*
 * A lightweight ITileView for stepper reels. It keeps only its index and symbol ID, and its Info
 * is always a fixed ReelSymbolInfoVO(1, false). Like TileView, it creates its animator on the
 * first OnEnable. Position and ReelTileCount just store values, Visible does nothing, and
 * GlobalPosition stays at its default.
 */
using System;
using Raltero.Slots.Tiles;
using Raltero.Slots.Tiles.Data;
using Raltero.Slots.Tiles.Overrides;
using JetBrains.Annotations;
using UnityEngine;
using Object = UnityEngine.Object;

namespace Raltero.Slots.Tiles.Stepper
{
    public class TileStepperView : MonoBehaviour, ITileView
    {
        public event Action<ITileView> OnVisible = delegate { };
        public event Action<ITileView> OnRemove;
        public int Index { get; private set; }
        public string SymbolId { get; private set; }
        
        private readonly ReelSymbolInfoVO _info = new ReelSymbolInfoVO(1, false);
        public ReelSymbolInfoVO Info => _info;
        private ITileAnimator animator;
        public ITileAnimator TileAnimator => animator;
        public float Position { get; set; } //N/A used for ITileView
        public Vector2 GlobalPosition { get;  }
        public int ReelTileCount { get; set; }

        public void Init(int index, string symbolId)
        {
            Index = index;
            SymbolId = symbolId;
            // The animator is null before the first OnEnable, which then creates and enables it
            // instead.
            if (animator != null)
            {
                animator.Enable();
            }
        }
        
        private void OnEnable()
        {
            if (animator == null)
            {
                animator = BaseTileAnimator.CreateAnimator(gameObject);
            }
            animator.Enable();
        }
        
        #region Getter Functions
        public TileStepperView GetValue()
        {
            return this;
        }
        #endregion
        
        #region Poolable Functions
        public void Remove()
        {
            // This only notifies listeners; unlike TileView, it makes no pool request.
            OnRemove?.Invoke(this);
        }

        public void Reset()
        {
            transform.parent = null;
            // Deactivating means the next SetActive(true) runs OnEnable again, which re-enables
            // the existing animator.
            gameObject.SetActive(false);
        }

        public void Destroy()
        {
            OnRemove = null;
            Object.Destroy(gameObject);
        }
        #endregion
        
        public void Visible(bool visible)
        {
        }
    }
}
