/*
 * Names the tile art sets, base, free spins and five custom sets, valued 0 to 6.
 */
namespace Raltero.Slots.Tiles {
    public enum TileSymbolSets
    {
        Base,
        FreeSpins,
        CustomGameSet1,
        CustomGameSet2,
        CustomGameSet3,
        CustomGameSet4,
        CustomGameSet5
    }
}
