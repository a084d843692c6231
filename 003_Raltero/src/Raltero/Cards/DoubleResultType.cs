/*
 * Lose, Push and Win, valued 0 to 2; a separate type from the poker copy.
 */
namespace Raltero.Cards
{
    public enum DoubleResultType
    {
        Lose,
        Push,
        Win
    }
}
