/*
 * Outcome of a double: Lose is 0, Push is 1, Win is 2.
 */
namespace Games.classic_video_poker.ScriptsOnly.Scripts.Cards.Poker
{
    public enum DoubleResultType
    {
        Lose,
        Push,
        Win
    }
}
