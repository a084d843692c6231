namespace Raltero.Cards
{
    /// <summary>
    /// Poker hand results from worst to best, so a higher value is a better hand
    /// (results compare with >= JacksOrBetter to tell a win). Lose is the same value as None:
    /// PokerHand reports a losing hand as None and the game checks it against Lose.
    /// </summary>
    public enum PokerHandResult
    {
        None,
        Lose = None,
        JacksOrBetter,
        TwoPair,
        ThreeOfAKind,
        Straight,
        Flush,
        FullHouse,
        FourOfAKind,
        StraightFlush,
        FiveOfAKind,
        WildRoyalFlush,
        RoyalFlush
    }
}
