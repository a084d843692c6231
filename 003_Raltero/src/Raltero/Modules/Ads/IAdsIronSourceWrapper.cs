/*
 * Takes an app key to initialise, receives a pause flag, and shows or checks rewarded video by
 * placement name.
 */
namespace Raltero.Modules.Ads
{
    public interface IAdsIronSourceWrapper
    {
        void InitIronSource(string appKey);

        void Initialize();

        void OnApplicationPause(bool isPaused);

        void ShowRewardedVideo(string placementName);

        bool IsRewardedVideoAvailable();
    }
}
