/*
 * Same members and values as the poker CardSuit, but a distinct type.
 */
namespace Raltero.Cards
{
    public enum CardSuit
    {
        Clubs,
        Diamonds,
        Hearts,
        Spades
    }
}
