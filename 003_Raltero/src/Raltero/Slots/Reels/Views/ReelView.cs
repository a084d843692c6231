/*
 * Creates tile views for one reel through the injected factory: it appends the configured suffix
 * to the symbol id when asked, makes each tile a child of the reel at its local origin and gives
 * it the reel's tile height.
 */
using Raltero.Slots.Reels.Data;
using Raltero.Slots.Tiles;
using Raltero.Slots.Tiles.Factories;
using UnityEngine;
using Zenject;

namespace Raltero.Slots.Reels.Views
{
    public class ReelView : MonoBehaviour
    {
        public ReelConfigVO config;
        float tileHeight;
        ITileViewFactory tileFactory;

        [Inject]
        public void Initialise(ITileViewFactory tileFactory)
        {
            this.tileFactory = tileFactory;
        }

        public virtual ITileView InstantiateTile(string symbolId, int index)
        {
            if (config.IsModifyingSymbolId)
            {
                symbolId += config.SymbolIdModifier;
            }
            var tile = tileFactory.Create(symbolId, index);
            tile.transform.parent = transform;
            tile.transform.localPosition = Vector3.zero;
            tile.SetTileHeight(tileHeight);
            return tile;
        }

        /// <summary>
        /// A custom height in the config overrides the given one; until this runs, tiles get a
        /// height of 0.
        /// </summary>
        public virtual void SetTileHeight(float tileHeight)
        {
            if (!config.HasCustomTileHeight)
            {
                this.tileHeight = tileHeight;
            }
            else
            {
                this.tileHeight = config.CustomTileHeight;
            }
        }
    }
}
