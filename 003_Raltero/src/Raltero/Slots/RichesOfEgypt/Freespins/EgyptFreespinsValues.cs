/*
 * Names the free-spin value keys for this game, of which HotMode is the only one.
 */
namespace Raltero.Slots.RichesOfEgypt.Freespins {
    public enum EgyptFreespinsValues
    {         
        HotMode
    }
}
