namespace Raltero.Modules.Analytics
{
    /// <summary>
    /// Player opened the ad; same context fields as the other ad signals.
    /// </summary>
    public class AdsOpenAnalyticSignal
    {
        public string FromWhere;              // e.g., home, in-game
        public string UIElement;              // e.g., ad_gold
    }
}
