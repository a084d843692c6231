/*
 * Serializable per-reel layout settings edited in the Unity inspector and read through IReelConfig
 * getters: the reel's index, its tile count, a stop target offset, optional custom tile width and
 * height, and an optional symbol id modifier. Every field is private with a getter only, so only
 * the constructor or Unity serialization sets a value.
 */
using System;
using UnityEngine;

namespace Raltero.Slots.Reels.Data
{
    [Serializable]
    public class ReelConfigVO : IReelConfig {

        /// <summary>
        /// How many extra tiles should be delivered behind the actual tiles need.
        /// </summary>
        public const int BUFFER = 2;

        [SerializeField]
        private int index;

        [SerializeField]
        private int tilesCount;

        /// <summary>
        /// When built through the constructor, this defaults to BUFFER (2), the same count as the
        /// extra tiles the constant describes.
        /// </summary>
        [SerializeField]
        private int reelStopTargetOffset;

        /// <summary>
        /// The custom size and symbol id settings come in flag and value pairs. This class only
        /// stores them and applies neither.
        /// </summary>
        [SerializeField]
        private bool hasCustomTileHeight;

        [SerializeField]
        private float customTileHeight;

        [SerializeField]
        private bool hasCustomTileWidth;

        [SerializeField]
        private float customTileWidth;

        [SerializeField]
        private bool isModifyingSymbolId;

        [SerializeField]
        private string symbolIdModifier;


        public int Index
        {
            get
            {
                return index;
            }
        }
        public int TilesCount
        {
            get
            {
                return tilesCount;
            }
        }
        public int ReelStopTargetOffset
        {
            get
            {
                return reelStopTargetOffset;
            }
        }
        public bool HasCustomTileHeight
        {
            get
            {
                return hasCustomTileHeight;
            }
        }
        public float CustomTileHeight
        {
            get
            {
                return customTileHeight;
            }
        }
        public bool HasCustomTileWidth
        {
            get
            {
                return hasCustomTileWidth;
            }
        }
        public float CustomTileWidth
        {
            get
            {
                return customTileWidth;
            }
        }
        public bool IsModifyingSymbolId
        {
            get
            {
                return isModifyingSymbolId;
            }

        }

        public string SymbolIdModifier
        {
            get
            {
                return symbolIdModifier;
            }
        }

        /// <summary>
        /// The defaults give reel 0 with 3 tiles and offset 2. The custom size and symbol id fields
        /// are not set here, so they stay false, 0 and null unless serialization fills them.
        /// </summary>
        public ReelConfigVO(int index = 0, int tilesCount = 3, int reelStopTargetOffset = BUFFER)
        {
            this.index = index;
            this.tilesCount = tilesCount;
            this.reelStopTargetOffset = reelStopTargetOffset;
        }
    }
}
