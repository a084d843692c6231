/*
 * Gives access to the tile view factory in use.
 */
namespace Raltero.Slots.Tiles.Factories {
    public interface ITileViewFactoryProvider
    {
        ITileViewFactory TileViewFactory { get; }
    }
}
