namespace Raltero.Modules.Analytics
{
    /// <summary>
    /// Ad offered to the player, tagged by screen and element.
    /// </summary>
    public class AdsAvailableAnalyticSignal
    {
        public string FromWhere;              // e.g., home, in-game
        public string UIElement;              // e.g., ad_gold
    }
}
