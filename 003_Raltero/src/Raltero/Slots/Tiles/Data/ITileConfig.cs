/*
 * Gives the width and height used for each tile.
 */
namespace Raltero.Slots.Tiles.Data {
    public interface ITileConfig {
        float TileWidth { get; }
        float TileHeight { get; }
    }
}
