namespace Raltero.Slots.GameFeatures.ScatterAttention
{
    /// <summary>
    /// Reels by position, left to right; the value is the zero-based reel index.
    /// </summary>
    public enum Reel
    {
        Reel1 = 0,
        Reel2 = 1,
        Reel3 = 2,
        Reel4 = 3,
        Reel5 = 4
    }
}
