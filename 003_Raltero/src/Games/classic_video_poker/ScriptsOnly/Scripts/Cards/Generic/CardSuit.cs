/*
 * Four suits in alphabetical order, from Clubs at 0 to Spades at 3.
 */
namespace Games.classic_video_poker.ScriptsOnly.Scripts.Cards.Generic
{
    public enum CardSuit
    {
        Clubs,
        Diamonds,
        Hearts,
        Spades
    }
}
