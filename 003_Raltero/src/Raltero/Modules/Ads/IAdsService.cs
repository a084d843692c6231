/*
 * Reports whether ads are initialised, fetches the data model through a callback, and initialises
 * ads for a user ID.
 */
using System;

namespace Raltero.Modules.Ads
{
    public interface IAdsService
    {
        bool IsAdsInitialised           { get; }
        IAdsDataModel AdsDataModel      { get; }

        void FetchAdsDataModel(Action<IAdsDataModel> callback);
        void InitAds(string _userId);
    }
}
