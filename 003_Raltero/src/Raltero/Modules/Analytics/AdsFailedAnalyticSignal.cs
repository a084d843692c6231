namespace Raltero.Modules.Analytics
{
    /// <summary>
    /// Ad flow that failed; ErrorMessage names the cause of the failure.
    /// </summary>
    public class AdsFailedAnalyticSignal
    {
        public string FromWhere;              // e.g., hourly_bonus
        public string UIElement;              // e.g., offer_available
        public string TriggerSource;          // e.g., win, loss
        public string ErrorMessage;           // e.g., internet_error, no_fill, timeout, etc
    }
}
