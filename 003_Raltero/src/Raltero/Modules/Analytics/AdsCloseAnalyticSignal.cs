namespace Raltero.Modules.Analytics
{
    /// <summary>
    /// Ad dismissed; carries the same screen and element context.
    /// </summary>
    public class AdsCloseAnalyticSignal
    {
        public string FromWhere;              // e.g., home, in-game
        public string UIElement;              // e.g., ad_gold
    }
}
