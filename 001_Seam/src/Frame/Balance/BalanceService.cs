/*
 * Drives reads, adjustments and deletions of the signed-in user's balances and writes each server
 * reply into the balance model before the caller's callback runs. Every request names the user by
 * the current session's user id and the environment's app id, with fixed provider and entity type
 * values; reads and adjustments also send the session token. Set is a read followed by one
 * adjustment of the difference, and update is a bare adjustment; both go through PostAdjustment.
 * Failures are logged, and the failure callback runs where one exists.
 */
using System;
using System.Collections.Generic;
using Frame.Authentication;
using Frame.Logger;
using Frame.Networking;
using Seam.SDK;
using Seam.SDK.Core;
using Seam.SDK.balance;
using Seam.SDK.balance.Model;
using Seam.SDK.balance.Path;

namespace Frame.Balance
{
	/// <summary>
	/// Keeps the user's balances on the server through the Seam balance client and mirrors every
	/// value the server answers into the balance model. Overloads without a balance id work on the
	/// model's default balance. Callbacks get the balance as the server holds it after the call.
	/// </summary>
	public class BalanceService : IBalanceService
	{
		/// <summary>
		/// These two values are the same on every request, so balances are always addressed as
		/// belonging to a user of this provider.
		/// </summary>
		private const string IdProvider = "seam";
		private const string EntityType = "user";

		private readonly SeamBalanceClient _seamBalanceClientProxy;
		private readonly SeamEnvironment _environment;
		private readonly IAuthenticationService _authenticationService;
		private readonly IBalanceModel _balanceModel;

		public BalanceService(SeamEnvironment environment, SeamOptions options, IAuthenticationService authenticationService, IBalanceModel balanceModel)
		{
			_environment = environment;
			_authenticationService = authenticationService;
			_balanceModel = balanceModel;
			// The client is built once per service from the environment's region, stage, endpoint,
			// app id and secrets; DeleteBalanceAsync toggles OperateAsMaster on this same
			// instance.
			_seamBalanceClientProxy = SeamBalanceClient.Builder().Build(environment.region, environment.stage, environment.endPoint, environment.appId, environment.appSecret, environment.userSecret, environment.masterSecret, options);
		}

		public void LoadBalanceAsync(Action<long> onComplete = null, Action onFailure = null)
		{
			// The default id is read from the model at each call, so a changed default applies
			// from the next call.
			LoadBalanceAsync(_balanceModel.DefaultBalanceId, onComplete, onFailure);
		}

		public void LoadBalanceAsync(String balanceId, Action<long> onComplete = null, Action onFailure = null)
		{
			// CurrentSession and CurrentUser are dereferenced without checks, so a signed-in
			// session must exist before any balance call is made.
			var pathParams = new GetBalancePathObject
			{
				idProvider = IdProvider,
				appId = _environment.appId,
				entityType = EntityType,
				entityId = _authenticationService.CurrentSession.CurrentUser.Id,
				balanceType = balanceId
			};

			_seamBalanceClientProxy.getBalance(pathParams, _authenticationService.CurrentSession.SessionToken, new Dictionary<string, string>(), result =>
			{
				SEAMTools.ProcessResult(result, () =>
				{
					// A missing response model or value reads as 0, and the value is cast to long;
					// a reply with no body model therefore sets the model to 0 and reports 0.
					var balance = (long)(result.BalanceV1BalanceResponseModel?.value ?? 0);
					_balanceModel.SetBalance(balance, balanceId);
					onComplete?.Invoke(balance);
				}, () =>
				{
					// A failure is recorded twice, first as an error with the raw reply JSON and
					// then as a handled exception, and only after that does onFailure run.
					RalteroLog.LogError($"Loading balance {balanceId} failed. Check response - {result.SeamResponse.Json}");
					RalteroLog.LogHandledException(new BalanceLoadException());
					onFailure?.Invoke();
				});
			});
		}

		public void SetBalanceAsync(long balance, Action<long> onComplete = null)
		{
			SetBalanceAsync(_balanceModel.DefaultBalanceId, balance, onComplete);
		}

		/// <summary>
		/// Reads the server value first and posts the difference as one adjustment, so the balance
		/// ends at the given value.
		/// </summary>
		public void SetBalanceAsync(String balanceId, long balance, Action<long> onComplete = null)
		{
			// The difference is taken from the value just read: with 120 on the server and a
			// target of 100, PostAdjustment receives -20.
			LoadBalanceAsync(balanceId, current =>
			{
				// Set always passes autoLogout true, source "set" and freeItems false. It has no
				// failure callback for its caller, so a failure at either step is only logged as a
				// BalanceSetException.
				PostAdjustment(balanceId, balance - current, onComplete, () =>
				{
					RalteroLog.LogHandledException(new BalanceSetException());
				}, true, "set", false);
			}, () =>
			{
				RalteroLog.LogHandledException(new BalanceSetException());
			});
		}

		public void UpdateBalanceAsync(long increment, Action<long> onComplete = null, Action onFailure = null, bool autoLogout = true, String source = "", bool freeItems = false)
		{
			UpdateBalanceAsync(_balanceModel.DefaultBalanceId, increment, onComplete, onFailure, autoLogout, source, freeItems);
		}

		public void UpdateBalanceAsync(String balanceId, long increment, Action<long> onComplete = null, Action onFailure = null, bool autoLogout = true, String source = "", bool freeItems = false)
		{
			// Update wraps the caller's onFailure so the handled exception is logged first;
			// autoLogout, source and freeItems pass straight through to the adjustment.
			PostAdjustment(balanceId, increment, onComplete, () =>
			{
				RalteroLog.LogHandledException(new BalanceUpdateException());
				onFailure?.Invoke();
			}, autoLogout, source, freeItems);
		}

		public void DeleteBalanceAsync(Action onComplete = null)
		{
			DeleteBalanceAsync(_balanceModel.DefaultBalanceId, onComplete);
		}

		/// <summary>
		/// Deleting is a master call. A deleted balance reads as 0 in the model, as a balance the
		/// server has never held.
		/// </summary>
		public void DeleteBalanceAsync(String balanceId, Action onComplete = null)
		{
			var pathParams = new DeleteBalancePathObject
			{
				idProvider = IdProvider,
				appId = _environment.appId,
				entityType = EntityType,
				entityId = _authenticationService.CurrentSession.CurrentUser.Id,
				balanceType = balanceId
			};

			// The master flag lives on the shared client and is switched on only around the
			// deleteBalance call. Because it is reset in finally, it is cleared even when that
			// call throws.
			_seamBalanceClientProxy.OperateAsMaster = true;
			try
			{
				_seamBalanceClientProxy.deleteBalance(pathParams, new Dictionary<string, string>(), result =>
				{
					SEAMTools.ProcessResult(result, () =>
					{
						_balanceModel.SetBalance(0, balanceId);
						onComplete?.Invoke();
					}, () =>
					{
						// A failed delete only logs: onComplete is not called, and there is no
						// failure callback to call.
						RalteroLog.LogError($"Deleting balance {balanceId} failed. Check response - {result.SeamResponse.Json}");
					});
				});
			}
			finally
			{
				_seamBalanceClientProxy.OperateAsMaster = false;
			}
		}

		/// <summary>
		/// One signed adjustment; the model takes the balance the server reports after it.
		/// </summary>
		private void PostAdjustment(string balanceId, long increment, Action<long> onComplete, Action onFailure, bool autoLogout, string source, bool freeItems)
		{
			var pathParams = new PostAdjustmentPathObject
			{
				idProvider = IdProvider,
				appId = _environment.appId,
				entityType = EntityType,
				entityId = _authenticationService.CurrentSession.CurrentUser.Id,
				balanceType = balanceId
			};

			// Each adjustment gets a fresh client UUID and the current UTC time, and freeItems
			// travels in its metadata under the key "freeItems".
			var adjustment = new BalanceV1AdjustmentRequestModel
			{
				value = increment,
				clientCreatedDate = DateTime.UtcNow,
				clientUUID = Guid.NewGuid().ToString(),
				source = source,
				metadata = new Dictionary<string, object> { { "freeItems", freeItems } }
			};

			// autoLogout is handed to ProcessResult along with both handlers; the other calls in
			// this class use ProcessResult's default.
			_seamBalanceClientProxy.postAdjustment(adjustment, pathParams, _authenticationService.CurrentSession.SessionToken, new Dictionary<string, string>(), result =>
			{
				SEAMTools.ProcessResult(result, () =>
				{
					var response = result.BalanceV1AdjustmentResponseModel;
					// The post-adjustment value is preferred, then balanceValue, then 0. For
					// example, postAdjustmentBalance.value 150 wins over balanceValue 140, and
					// with neither present the model is set to 0.
					var balance = (long)(response?.postAdjustmentBalance?.value ?? response?.balanceValue ?? 0);
					_balanceModel.SetBalance(balance, balanceId);
					onComplete?.Invoke(balance);
				}, () =>
				{
					RalteroLog.LogError($"Adjusting balance {balanceId} by {increment} failed. Check response - {result.SeamResponse.Json}");
					onFailure?.Invoke();
				}, autoLogout);
			});
		}
	}
}
