/*
 * Top bar message types, where TITLE is 0 and FREESPINS is 1.
 */
namespace Raltero.Slots.Pelvonia.TopBar {

    public enum High5TopBarMessageType {
        TITLE,
        FREESPINS
    }
}
