/*
 * Receives ironSource rewarded video callbacks, each with a single string argument. Availability
 * arrives as a string, and several callbacks name their argument empty.
 */
namespace Raltero.Modules.Ads
{
    public interface IAdsIronSourceWebEventsDispatcher
    {
        void Initialize();

        void OnRewardedVideoAvailabilityChanged(string stringAvailable);
        void OnRewardedVideoAdShowFailed(string description);
        void OnRewardedVideoAdOpened(string empty);
        void OnRewardedVideoAdStarted(string empty);
        void OnRewardedVideoAdEnded(string empty);
        void OnRewardedVideoAdClosed(string empty);
        void OnRewardedVideoAdRewarded(string description);
    }
}
