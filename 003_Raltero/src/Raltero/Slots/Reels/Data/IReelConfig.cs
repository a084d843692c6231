/*
 * Gives the per-reel settings read at setup: index, tile count, stop offset, and optional tile
 * size and symbol-id overrides, each enabled by its Has or Is flag.
 */
namespace Raltero.Slots.Reels.Data {
    public interface IReelConfig {
        int Index {get;} 
        int TilesCount { get; }
        int ReelStopTargetOffset { get; }
        bool HasCustomTileHeight { get; }
        float CustomTileHeight { get; }
        bool HasCustomTileWidth { get; }
        float CustomTileWidth { get; }
        bool IsModifyingSymbolId { get; }
        string SymbolIdModifier { get; }
    }
}
