/*
 * A tile view with no visual behaviour of its own: Visible and Remove have empty bodies, and its
 * data properties only hold what is assigned to them. The one working member, TileAnimator, builds
 * an animator for this GameObject on first use.
 */
using System;
using Raltero.Slots.Tiles;
using Raltero.Slots.Tiles.Data;
using Raltero.Slots.Tiles.Overrides;
using UnityEngine;

namespace Raltero.Slots.WinPresentation.Features.WinLines.LinkedTiles
{
    public class LinkedTileView : MonoBehaviour, ITileView
    {
        public int Index { get; private set; }
        public string SymbolId { get; private set; }
        public ReelSymbolInfoVO Info { get; private set; }
        public float Position { get; set; }
        public Vector2 GlobalPosition { get; private set; }
        public int ReelTileCount { get; set; }
        private ITileAnimator _animator = null;

        public ITileAnimator TileAnimator
        {
            get
            {
                // The animator is created on first access and cached, so every later read returns
                // the same instance.
                if (_animator == null)
                {
                    _animator = BaseTileAnimator.CreateAnimator(gameObject);
                }

                return _animator;
            }
        }

        public event Action<ITileView> OnRemove;
        public void Visible(bool visible)
        {
        }

        public void Remove()
        {
        }
    }
}
