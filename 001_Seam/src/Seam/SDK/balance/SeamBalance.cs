using System;
using System.Collections.Generic;
using Seam.SDK.balance.Model;
using Seam.SDK.balance.Path;
using Seam.SDK.balance.Result;

namespace Seam.SDK.balance
{
	/// <summary>
	/// v1 - balance - SeamClient interface for balance api
	/// </summary>
	public interface SeamBalance
	{
		/// <summary>
		/// Searches within balances
		/// </summary>
		/// <param name="queryParams">Key-Value dictionary with the query parameters
		/// <param name="callback">The result will be delivered as a callback
		void balanceSearch(Dictionary<string, string> queryParams, Action<BalanceSearchResult> callback = null);	
		
		// <summary>
		/// Ends a reservation for a list of balance items within its balance
		/// </summary>
		/// <param name="balanceV1AdjustmentRequestModel">The request to be made to the API of balance adjustment provided in json contract
		/// <param name="path">The path params specified in PostEndReserveBalancePathObject object</param>
		/// <param name="queryParams">Key-Value dictionary with the query parameters
		/// <param name="callback">The result will be delivered as a callback
		void postEndReserveBalance(BalanceV1AdjustmentRequestModel balanceV1AdjustmentRequestModel, PostEndReserveBalancePathObject pathParams, Dictionary<string, string> queryParams, Action<PostEndReserveBalanceResult> callback = null);	
		/// <summary>
		/// Same call without query parameters; ends a reservation made by postReserveBalance.
		/// </summary>
		void postEndReserveBalance(BalanceV1AdjustmentRequestModel balanceV1AdjustmentRequestModel, PostEndReserveBalancePathObject pathParams, Action<PostEndReserveBalanceResult> callback = null);
		
		// <summary>
		/// Reserves a list of balance items within its balance
		/// </summary>
		/// <param name="balanceV1AdjustmentRequestModel">The request to be made to the API of balance adjustment provided in json contract
		/// <param name="path">The path params specified in PostReserveBalancePathObject object</param>
		/// <param name="queryParams">Key-Value dictionary with the query parameters
		/// <param name="callback">The result will be delivered as a callback
		void postReserveBalance(BalanceV1AdjustmentRequestModel balanceV1AdjustmentRequestModel, PostReserveBalancePathObject pathParams, Dictionary<string, string> queryParams, Action<PostReserveBalanceResult> callback = null);	
		/// <summary>
		/// Same call without query parameters; reserved items stay reserved until
		/// postEndReserveBalance is called.
		/// </summary>
		void postReserveBalance(BalanceV1AdjustmentRequestModel balanceV1AdjustmentRequestModel, PostReserveBalancePathObject pathParams, Action<PostReserveBalanceResult> callback = null);
		
		// <summary>
		/// Adjust balance items. This API is being deprecated, use balance-api.postAdjustments
		/// </summary>
		/// <param name="balanceV1AdjustmentRequestModel">The request to be made to the API of balance adjustment provided in json contract
		/// <param name="path">The path params specified in PostAdjustmentPathObject object</param>
		/// <param name="sessionToken"> session token of the current logged user
		/// <param name="queryParams">Key-Value dictionary with the query parameters
		/// <param name="callback">The result will be delivered as a callback
		void postAdjustment(BalanceV1AdjustmentRequestModel balanceV1AdjustmentRequestModel, PostAdjustmentPathObject pathParams, string sessionToken , Dictionary<string, string> queryParams, Action<PostAdjustmentResult> callback = null);	
		
		// <summary>
		/// Adjust balance items
		/// </summary>
		/// <param name="balanceV1AdjustmentRequestModel">The request to be made to the API of balance adjustment provided in json contract
		/// <param name="path">The path params specified in PostAdjustmentPathObject object</param>
		/// <param name="queryParams">Key-Value dictionary with the query parameters
		/// <param name="callback">The result will be delivered as a callback
		void postAdjustment(BalanceV1AdjustmentRequestModel balanceV1AdjustmentRequestModel, PostAdjustmentPathObject pathParams, Dictionary<string, string> queryParams, Action<PostAdjustmentResult> callback = null);	
		
		// <summary>
		/// Adjust balance items for multiple tags and device tokens
		/// </summary>
		/// <param name="balanceV1AdjustmentsRequestModel">The request to be made to the API of balance adjustment provided in json contract
		/// <param name="queryParams">Key-Value dictionary with the query parameters
		/// <param name="callback">The result will be delivered as a callback
		void postAdjustments(BalanceV1AdjustmentsRequestModel balanceV1AdjustmentsRequestModel, Dictionary<string, string> queryParams, Action<PostAdjustmentsResult> callback = null);	
		/// <summary>
		/// Same call without query parameters; this is the replacement named for the older
		/// postAdjustment.
		/// </summary>
		void postAdjustments(BalanceV1AdjustmentsRequestModel balanceV1AdjustmentsRequestModel, Action<PostAdjustmentsResult> callback = null);
		
		// <summary>
		/// Transfers all balance items from one account to another
		/// </summary>
		/// <param name="balanceV1CloneRequestModel">The request to be made for cloning a balance adjustment provided in json contract
		/// <param name="path">The path params specified in CloneBalancePathObject object</param>
		/// <param name="queryParams">Key-Value dictionary with the query parameters
		/// <param name="callback">The result will be delivered as a callback
		void cloneBalance(BalanceV1CloneRequestModel balanceV1CloneRequestModel, CloneBalancePathObject pathParams, Dictionary<string, string> queryParams, Action<CloneBalanceResult> callback = null);	
		/// <summary>
		/// Same call without query parameters; moves every balance item from one account to the
		/// other.
		/// </summary>
		void cloneBalance(BalanceV1CloneRequestModel balanceV1CloneRequestModel, CloneBalancePathObject pathParams, Action<CloneBalanceResult> callback = null);
		
		// <summary>
		/// Get balance adjustments count
		/// </summary>
		/// <param name="path">The path params specified in GetAdjustmentsCountPathObject object</param>
		/// <param name="sessionToken"> session token of the current logged user
		/// <param name="queryParams">Key-Value dictionary with the query parameters
		/// <param name="callback">The result will be delivered as a callback
		void getAdjustmentsCount(GetAdjustmentsCountPathObject pathParams, string sessionToken , Dictionary<string, string> queryParams, Action<GetAdjustmentsCountResult> callback = null);	
		/// <summary>
		/// Overload without a session token; query parameters are still required.
		/// </summary>
		void getAdjustmentsCount(GetAdjustmentsCountPathObject pathParams, Dictionary<string, string> queryParams, Action<GetAdjustmentsCountResult> callback = null);
		
		// <summary>
		/// Gets balance adjustments ordered by date
		/// </summary>
		/// <param name="path">The path params specified in GetAdjustmentsPathObject object</param>
		/// <param name="queryParams">Key-Value dictionary with the query parameters
		/// <param name="callback">The result will be delivered as a callback
		void getAdjustments(GetAdjustmentsPathObject pathParams, string sessionToken , Dictionary<string, string> queryParams, Action<GetAdjustmentsResult> callback = null);
		/// <summary>
		/// Overload without a session token; query parameters are still required.
		/// </summary>
		void getAdjustments(GetAdjustmentsPathObject pathParams, Dictionary<string, string> queryParams, Action<GetAdjustmentsResult> callback = null);	
		
		// <summary>
		/// Get balance
		/// </summary>
		/// <param name="path">The path params specified in GetBalancePathObject object</param>
		/// <param name="sessionToken"> session token of the current logged user
		/// <param name="queryParams">Key-Value dictionary with the query parameters
		/// <param name="callback">The result will be delivered as a callback
		void getBalance(GetBalancePathObject pathParams, string sessionToken , Dictionary<string, string> queryParams, Action<GetBalanceResult> callback = null);	
		/// <summary>
		/// Overload without a session token; query parameters are still required.
		/// </summary>
		void getBalance(GetBalancePathObject pathParams, Dictionary<string, string> queryParams, Action<GetBalanceResult> callback = null);
		
		// <summary>
		/// Set balance adjustments
		/// </summary>
		/// <param name="balanceV1AdjustmentsResponseModel">The response to be made from the API of balance adjustment provided in json contract
		/// <param name="path">The path params specified in PostRewriteBalancePathObject object</param>
		/// <param name="queryParams">Key-Value dictionary with the query parameters
		/// <param name="callback">The result will be delivered as a callback
		void postRewriteBalance(BalanceV1AdjustmentsResponseModel balanceV1AdjustmentsResponseModel, PostRewriteBalancePathObject pathParams, Dictionary<string, string> queryParams, Action<PostRewriteBalanceResult> callback = null);	
		/// <summary>
		/// Same call without query parameters; the body is a response model, used to set the
		/// adjustments directly.
		/// </summary>
		void postRewriteBalance(BalanceV1AdjustmentsResponseModel balanceV1AdjustmentsResponseModel, PostRewriteBalancePathObject pathParams, Action<PostRewriteBalanceResult> callback = null);
		
		// <summary>
		/// Update balance by adjusting the values of each tag
		/// </summary>
		/// <param name="balanceV1BalanceRequestModel">The request to be made for updating a balance provided in json contract
		/// <param name="path">The path params specified in PostBalancePathObject object</param>
		/// <param name="queryParams">Key-Value dictionary with the query parameters
		/// <param name="callback">The result will be delivered as a callback
		void postBalance(BalanceV1BalanceRequestModel balanceV1BalanceRequestModel, PostBalancePathObject pathParams, Dictionary<string, string> queryParams, Action<PostBalanceResult> callback = null);	
		/// <summary>
		/// Same call without query parameters; adjusts the value of each tag in the balance.
		/// </summary>
		void postBalance(BalanceV1BalanceRequestModel balanceV1BalanceRequestModel, PostBalancePathObject pathParams, Action<PostBalanceResult> callback = null);
		
		// <summary>
		/// Deletes balance
		/// </summary>
		/// <param name="path">The path params specified in DeleteBalancePathObject object</param>
		/// <param name="queryParams">Key-Value dictionary with the query parameters
		/// <param name="callback">The result will be delivered as a callback
		void deleteBalance(DeleteBalancePathObject pathParams, Dictionary<string, string> queryParams, Action<DeleteBalanceResult> callback = null);	
		
		// <summary>
		/// Deletes all data in the MongoDB database
		/// </summary>
		/// <param name="queryParams">Key-Value dictionary with the query parameters
		/// <param name="callback">The result will be delivered as a callback
		void resetMongoDB(Dictionary<string, string> queryParams, Action<ResetMongoDBResult> callback = null);	
	}
}
