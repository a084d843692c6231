/*
 * A tap and four swipe directions; curves have no member here.
 */
namespace Games.SlotsProductionKit.ScriptsOnly.Scripts.Raltero.Slots.Gestures
{
    public enum UserGesture
    {
        TAP,
        SWIPE_DOWN,
        SWIPE_UP,
        SWIPE_LEFT,
        SWIPE_RIGHT,
    }
}
