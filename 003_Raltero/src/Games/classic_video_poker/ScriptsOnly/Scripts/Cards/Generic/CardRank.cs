namespace Games.classic_video_poker.ScriptsOnly.Scripts.Cards.Generic
{
    /// <summary>
    /// Two is 2 through Ace 14, so the value is the card's count and Ace ranks highest.
    /// </summary>
    public enum CardRank
    {
        Two = 2,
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
