namespace Raltero.Cards
{
    /// <summary>
    /// Zero-based face, Two 0 through Ace 12: the rank minus 2, and the column of a card within its suit.
    /// </summary>
    public enum CardFace
    {
        Two,
        Three,
        Four,
        Five,
        Six,
        Seven,
        Eight,
        Nine,
        Ten,
        Jack,
        Queen,
        King,
        Ace
    }
}
