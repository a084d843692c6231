using System;
using System.Collections.Generic;
using Seam.SDK.ads.Model;
using Seam.SDK.ads.Path;
using Seam.SDK.ads.Result;

namespace Seam.SDK.ads
{
	/// <summary>
	/// v1 - ads - SeamClient interface for ads api
	/// </summary>
	public interface SeamAds
	{
		/// <summary>
		/// Creates a new Ads Config
		/// </summary>
		/// <param name="adsV1AdsConfig">The ads config in json contract</param>
		/// <param name="queryParams">Key-Value dictionary with the query parameters
		/// <param name="callback">The result will be delivered as a callback
		void createAdsConfig(AdsV1AdsConfig adsV1AdsConfig, Dictionary<string, string> queryParams, Action<CreateAdsConfigResult> callback = null);	
		/// <summary>
		/// Same call without query parameters.
		/// </summary>
		void createAdsConfig(AdsV1AdsConfig adsV1AdsConfig, Action<CreateAdsConfigResult> callback = null);
		
		// <summary>
		/// Reads an Ads Config
		/// </summary>
		/// <param name="path">The path params specified in ReadAdsConfigPathObject object</param>
		/// <param name="queryParams">Key-Value dictionary with the query parameters
		/// <param name="callback">The result will be delivered as a callback
		void readAdsConfig(ReadAdsConfigPathObject pathParams, Dictionary<string, string> queryParams, Action<ReadAdsConfigResult> callback = null);	
		/// <summary>
		/// Same call without query parameters.
		/// </summary>
		void readAdsConfig(ReadAdsConfigPathObject pathParams, Action<ReadAdsConfigResult> callback = null);
		
		// <summary>
		/// Gets an ads configuration for the game based on provided parameters
		/// </summary>
		/// <param name="path">The path params specified in GetAdsConfigurationPathObject object</param>
		/// <param name="queryParams">Key-Value dictionary with the query parameters
		/// <param name="callback">The result will be delivered as a callback
		void getAdsConfiguration(GetAdsConfigurationPathObject pathParams, Dictionary<string, string> queryParams, Action<GetAdsConfigurationResult> callback = null);	
		/// <summary>
		/// Same call without query parameters.
		/// </summary>
		void getAdsConfiguration(GetAdsConfigurationPathObject pathParams, Action<GetAdsConfigurationResult> callback = null);
		
		// <summary>
		/// Updates an Ads Config
		/// </summary>
		/// <param name="adsV1AdsConfig">The ads config in json contract</param>
		/// <param name="path">The path params specified in UpdateAdsConfigPathObject object</param>
		/// <param name="queryParams">Key-Value dictionary with the query parameters
		/// <param name="callback">The result will be delivered as a callback
		void updateAdsConfig(AdsV1AdsConfig adsV1AdsConfig, UpdateAdsConfigPathObject pathParams, Dictionary<string, string> queryParams, Action<UpdateAdsConfigResult> callback = null);	
		/// <summary>
		/// Same call without query parameters.
		/// </summary>
		void updateAdsConfig(AdsV1AdsConfig adsV1AdsConfig, UpdateAdsConfigPathObject pathParams, Action<UpdateAdsConfigResult> callback = null);
		
		// <summary>
		/// Searches for an Ads Config
		/// </summary>
		/// <param name="queryParams">Key-Value dictionary with the query parameters
		/// <param name="callback">The result will be delivered as a callback
		void searchAdsConfig(Dictionary<string, string> queryParams, Action<SearchAdsConfigResult> callback = null);	
		
		// <summary>
		/// Deletes an Ads Config
		/// </summary>
		/// <param name="path">The path params specified in DeleteAdsConfigPathObject object</param>
		/// <param name="queryParams">Key-Value dictionary with the query parameters
		/// <param name="callback">The result will be delivered as a callback
		void deleteAdsConfig(DeleteAdsConfigPathObject pathParams, Dictionary<string, string> queryParams, Action<DeleteAdsConfigResult> callback = null);	
		/// <summary>
		/// Same call without query parameters.
		/// </summary>
		void deleteAdsConfig(DeleteAdsConfigPathObject pathParams, Action<DeleteAdsConfigResult> callback = null);
		
		// <summary>
		/// Request a reward id to be used for the rewards claiming process
		/// </summary>
		/// <param name="path">The path params specified in RequestRewardIdPathObject object</param>
		/// <param name="sessionToken"> session token of the current logged user
		/// <param name="queryParams">Key-Value dictionary with the query parameters
		/// <param name="callback">The result will be delivered as a callback
		void requestRewardId(RequestRewardIdPathObject pathParams, string sessionToken , Dictionary<string, string> queryParams, Action<RequestRewardIdResult> callback = null);	
		/// <summary>
		/// Needs the user's session token; the reward id returned here is what claimReward,
		/// removeReward and denyReward act on.
		/// </summary>
		void requestRewardId(RequestRewardIdPathObject pathParams, string sessionToken , Action<RequestRewardIdResult> callback = null);
		
		// <summary>
		/// Claims a reward by providing a reward id
		/// </summary>
		/// <param name="path">The path params specified in ClaimRewardPathObject object</param>
		/// <param name="sessionToken"> session token of the current logged user
		/// <param name="queryParams">Key-Value dictionary with the query parameters
		/// <param name="callback">The result will be delivered as a callback
		void claimReward(ClaimRewardPathObject pathParams, string sessionToken , Dictionary<string, string> queryParams, Action<ClaimRewardResult> callback = null);	
		/// <summary>
		/// Claims a reward id requested earlier; needs the session token of the user who is logged
		/// in.
		/// </summary>
		void claimReward(ClaimRewardPathObject pathParams, string sessionToken , Action<ClaimRewardResult> callback = null);
		
		// <summary>
		/// Remove a reward by providing a reward id
		/// </summary>
		/// <param name="path">The path params specified in RemoveRewardPathObject object</param>
		/// <param name="queryParams">Key-Value dictionary with the query parameters
		/// <param name="callback">The result will be delivered as a callback
		void removeReward(RemoveRewardPathObject pathParams, Dictionary<string, string> queryParams, Action<RemoveRewardResult> callback = null);	
		/// <summary>
		/// Unlike claimReward and denyReward, this call takes no session token.
		/// </summary>
		void removeReward(RemoveRewardPathObject pathParams, Action<RemoveRewardResult> callback = null);
		
		// <summary>
		/// Marks the specified reward as denied
		/// </summary>
		/// <param name="path">The path params specified in DenyRewardPathObject object</param>
		/// <param name="sessionToken"> session token of the current logged user
		/// <param name="queryParams">Key-Value dictionary with the query parameters
		/// <param name="callback">The result will be delivered as a callback
		void denyReward(DenyRewardPathObject pathParams, string sessionToken , Dictionary<string, string> queryParams, Action<DenyRewardResult> callback = null);	
		/// <summary>
		/// Same call without query parameters; needs the session token.
		/// </summary>
		void denyReward(DenyRewardPathObject pathParams, string sessionToken , Action<DenyRewardResult> callback = null);
	}
}
