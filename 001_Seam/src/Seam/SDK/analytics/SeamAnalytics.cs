using System;
using System.Collections.Generic;
using Seam.SDK.analytics.Model;
using Seam.SDK.analytics.Path;
using Seam.SDK.analytics.Result;

namespace Seam.SDK.analytics
{
	/// <summary>
	/// v1 - analytics - SeamClient interface for analytics api
	/// </summary>
	public interface SeamAnalytics
	{
		/// <summary>
		/// Receives analytic events
		/// </summary>
		/// <param name="analyticEventRequestModelV1">A collection of analytic events
		/// <param name="queryParams">Key-Value dictionary with the query parameters
		/// <param name="callback">The result will be delivered as a callback
		void postAnalyticEventHandler(AnalyticEventRequestModelV1 analyticEventRequestModelV1, Dictionary<string, string> queryParams, Action<PostAnalyticEventHandlerResult> callback = null);	
		/// <summary>
		/// Same call without query parameters.
		/// </summary>
		void postAnalyticEventHandler(AnalyticEventRequestModelV1 analyticEventRequestModelV1, Action<PostAnalyticEventHandlerResult> callback = null);
		
		// <summary>
		/// Debug API to check the base URL is configured correctly
		/// </summary>
		/// <param name="queryParams">Key-Value dictionary with the query parameters
		/// <param name="callback">The result will be delivered as a callback
		void debugLogTestEvent(Dictionary<string, string> queryParams, Action<DebugLogTestEventResult> callback = null);	
		/// <summary>
		/// Same call without query parameters; this debug call needs no session token.
		/// </summary>
		void debugLogTestEvent(Action<DebugLogTestEventResult> callback = null);
		
		// <summary>
		/// Debug API to check the analytic events transmission is configured correctly
		/// </summary>
		/// <param name="sessionToken"> session token of the current logged user
		/// <param name="queryParams">Key-Value dictionary with the query parameters
		/// <param name="callback">The result will be delivered as a callback
		void debugPostDecoratedTestEvent(string sessionToken , Dictionary<string, string> queryParams, Action<DebugPostDecoratedTestEventResult> callback = null);	
		/// <summary>
		/// Same call without query parameters; needs the session token.
		/// </summary>
		void debugPostDecoratedTestEvent(string sessionToken , Action<DebugPostDecoratedTestEventResult> callback = null);
		
		// <summary>
		/// Debug API to check the Kinesis stream transmission is configured correctly
		/// </summary>
		/// <param name="sessionToken"> session token of the current logged user
		/// <param name="queryParams">Key-Value dictionary with the query parameters
		/// <param name="callback">The result will be delivered as a callback
		void debugPostRawTestEvent(string sessionToken , Dictionary<string, string> queryParams, Action<DebugPostRawTestEventResult> callback = null);	
		/// <summary>
		/// Same call without query parameters; needs the session token.
		/// </summary>
		void debugPostRawTestEvent(string sessionToken , Action<DebugPostRawTestEventResult> callback = null);
		
		// <summary>
		/// Debug API to check the Kinesis stream transmission is configured incorrectly
		/// </summary>
		/// <param name="sessionToken"> session token of the current logged user
		/// <param name="queryParams">Key-Value dictionary with the query parameters
		/// <param name="callback">The result will be delivered as a callback
		void debugPostPoisonRawStreamTestEvent(string sessionToken , Dictionary<string, string> queryParams, Action<DebugPostPoisonRawStreamTestEventResult> callback = null);	
		/// <summary>
		/// Same call without query parameters; checks that an incorrectly configured stream is
		/// handled.
		/// </summary>
		void debugPostPoisonRawStreamTestEvent(string sessionToken , Action<DebugPostPoisonRawStreamTestEventResult> callback = null);
		
		// <summary>
		/// Deletes the entry associated to the device in the seam_analytics:${id} cache
		/// </summary>
		/// <param name="path">The path params specified in DeleteDeviceMappingPathObject object</param>
		/// <param name="queryParams">Key-Value dictionary with the query parameters
		/// <param name="callback">The result will be delivered as a callback
		void deleteDeviceMapping(DeleteDeviceMappingPathObject pathParams, Dictionary<string, string> queryParams, Action<DeleteDeviceMappingResult> callback = null);	
		/// <summary>
		/// Same call without query parameters.
		/// </summary>
		void deleteDeviceMapping(DeleteDeviceMappingPathObject pathParams, Action<DeleteDeviceMappingResult> callback = null);
	}
}
