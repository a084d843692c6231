/*
 * Declares screen navigation: showing full screens, an initial screen and sub screens, returning
 * to an earlier sub screen, clearing loaded screens, and a ScreenLoaded event that ScreenLoadTask
 * subscribes to before it calls ShowScreen.
 */
using System;
using Frame.AssetLoading;
using Frame.Orchestration.Serializable;
using UnityEngine;

namespace Frame.ScreenManagement
{
    [Interface("Interface IScreenManager", "Perviews Manager", "Perviews")]
    public partial interface IScreenManager : IServiceLocatorBinding
    {
        /// <summary>
        /// The event carries no screen name, so ScreenLoadTask treats the next raise after its
        /// request as its own load.
        /// </summary>
        event Action ScreenLoaded;
        
        void ShowScreen(string screenName);
        
        void ShowScreen([IdFilter(typeof(IAssetLoadingService), typeof(AssetLoadingSizeServiceProvider<AssetLoadingServiceSmall, AssetLoadingServiceProvider>))] string screenName, object param);
        
        void ShowInitialScreen(string screenName, Action onCompleted = null);

        void ForceShowInitialScreen();
        
        void ShowSubScreen(string subScreenName, object param = null);
        
        void ReturnToPreviousSubscreen();

        void ClearLoadedScreens();
    }
}
