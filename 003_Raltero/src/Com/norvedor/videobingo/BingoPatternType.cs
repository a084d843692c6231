namespace com.norvedor.videobingo
{
    /// <summary>
    /// The boost pattern kinds, reported with the pattern boost click analytics event.
    /// </summary>
    public enum BingoPatternType
    {
        Bonus,
        Additional
    }
}
