namespace Raltero.Modules.Analytics
{
    /// <summary>
    /// Result of a rewarded ad; a blank ErrorMessage means no error, and the sub code tells the
    /// reward kind.
    /// </summary>
    public class AdsRewardAnalyticSignal
    {
        public string FromWhere;              // e.g., home, in-game
        public string UIElement;              // e.g., ad_gold

        public string EventSubCode;           // e.g., OFFERWALL or BONUS
        public int coinsGained;               // e.g., 20
        public string ErrorMessage;           // blank, internet_error, no_fill, timeout, platform:ios_not_supported, etc
    }
}
