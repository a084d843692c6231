namespace Raltero.Modules.Analytics
{
    /// <summary>
    /// Ad requested, with the game outcome that led to it.
    /// </summary>
    public class AdsTriggerAnalyticSignal
    {
        public string FromWhere;              // e.g., home, in-game
        public string UIElement;              // e.g., ad_gold
        public string TriggerSource;          // e.g., win, loss
    }
}
