/*
 * Default is value 0, so an unset DoorState reads as Default.
 */
namespace Diamond.Minigame
{
    public enum DoorState
    {
        Default,
        NotSelected,
        Selected,
    }
}
