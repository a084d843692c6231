/*
 * Thrown by SelectTileSet when the requested tile set has no factory.
 */
namespace Raltero.Slots.Tiles.Overrides
{
    public class TileSymbolSetNotFoundException : System.Exception {
        public TileSymbolSetNotFoundException(string message) : base(message) { }
    }
}
