namespace Games.classic_video_poker.ScriptsOnly.Scripts.Cards.Poker
{
    /// <summary>
    /// Poker hand results from worst to best, so a higher value is a better hand
    /// (results compare with >= JacksOrBetter to tell a win). Nothing is the same value as None:
    /// PokerHand reports a losing hand as None and the game checks it against Nothing.
    /// </summary>
    public enum PokerHandResult
    {
        None,
        Nothing = None,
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
