/*
 * Signal carrying rewarded-video availability; the placement name stays null unless set.
 */
namespace Raltero.Modules.Ads
{
    internal class AdsRewardedVideoAvailableSignal
    {
        public bool Available { get; set; }
        public string OptionalPlacementName { get; set; } = null;
    }
}
