namespace Raltero.Modules.Analytics
{
    /// <summary>
    /// Ad presented; Placement tells the format that was shown.
    /// </summary>
    public class AdsShowAnalyticSignal
    {
        public string FromWhere;              // e.g., home, in-game
        public string UIElement;              // e.g., ad_gold
        public string Placement;              // e.g., video or image (if banner)
    }
}
