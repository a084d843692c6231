/*
 * Reports which TileSymbolSets value is currently in use.
 */
namespace Raltero.Slots.Tiles.Factories
{
    public interface ITileSetModel
    {
        TileSymbolSets GetCurrentTileSymbolSet();
    }
}
