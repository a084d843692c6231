/*
 * Redeems a gift code received through a deep link and shows the outcome. Execute stores the
 * signal and calls the gift service with success and failure callbacks. On success a "token" gift
 * plays a token effect and reloads the balance, while a "medallion" gift spawns a collectible
 * medallion. On failure a known error code is mapped to a message in a dialog. Completion is
 * reported through the signal's OnCompletedCallback, from the paths that reach it; any other gift
 * type invokes nothing.
 */
using System;
using Frame.Balance;
using Frame.Logger;
using Frame.ScreenManagement;
using Raltero.Modules.Gift;
using Raltero.Modules.FX;
using Raltero.Services.Assets;
using Raltero.Services.DeepLinks;
using UnityEngine;

namespace Raltero.Services.AppCommands
{
	public class RedeemGiftCommand
	{
		/// <summary>
		/// Gift service error codes matched in RedeemCallbackFailed; any other code gets the
		/// generic message.
		/// </summary>
		private const int GiftAlreadyClaimed = 1100005;
		private const int OutOfGifts = 1100006;
		private const int GiftExpired = 1100007;
		private const int GiftNotReady = 1100008;
		private const string MedallionPrefab = "AutomaticGiftMedallion";
		
		private readonly IGiftService _giftService;
		private readonly IBalanceService _balanceService;
		private readonly IPopupService _popupService;
		private readonly IVFXService _vfxService;
		private readonly IScreenModel _screenModel;
		private RedeemGiftSignal _signal;
		private readonly IAssetLoadingService _assetLoadingService;

		private string _giftType;

		public RedeemGiftCommand(IGiftService giftService, IBalanceService balanceService, IPopupService popupService, IVFXService vfxService, IAssetLoadingService assetLoadingService, IScreenModel screenModel)
		{
			_giftService = giftService;
			_balanceService = balanceService;
			_vfxService = vfxService;
			_assetLoadingService = assetLoadingService;
			_screenModel = screenModel;
			_popupService = popupService;
		}

		public void Execute(RedeemGiftSignal signal)
		{
			RalteroLog.LeaveBreadcrumbTrail();
			// Kept so the asynchronous callbacks can reach the signal's completion callback.
			_signal = signal;
			_giftService.RedeemFromDeepLink(signal.GiftCode, signal.Source, _signal.SourceName, _signal.CampaingId,
				RedeemCallbackSuccess, RedeemCallbackFailed);
		}

		private void RedeemCallbackSuccess(DeeplinkGiftDTO result)
		{
			_giftType = result.Type;
			TriggerChipTrail(_giftType);
		}

		private void RedeemCallbackFailed(DeeplinkGiftDTO result)
		{
			var error = result.ErrorCode;
			string message;
			
			switch (error)
			{
				case GiftAlreadyClaimed:
					message = "Sorry, you have already claimed this gift.";
					break;
				case OutOfGifts:
					message = "Sorry, we are out of gifts.";
					break;
				case GiftExpired:
					message = "Sorry, this gift has expired.";
					break;
				case GiftNotReady:
					message = "Sorry, this gift is not ready yet.";
					break;
				default:
					message = "Sorry, this gift is not available.";
					break;
			}

			ShowErrorPopup(message);
		}

		private void TriggerChipTrail(string giftType)
		{
			if (giftType == "token")
			{
				// Viewport (0.5, 0) is the bottom centre of the screen.
				_vfxService.RequestViewportRelativeVFX(new Vector2(0.5f, 0f), VFXType.Tokens);
				_balanceService.LoadBalanceAsync();
				_signal.OnCompletedCallback?.Invoke();
			}
			else if (giftType == "medallion")
			{
				RewardMedallions();
			}
		}

		private void RewardMedallions()
		{
			// Placed at x and y 0, 50 units past the render camera's z position.
			var pos = new Vector3(0, 0, _screenModel.RenderCamera.transform.position.z + 50f);
			
			if(_assetLoadingService.AssetExists(MedallionPrefab))
			{
				_assetLoadingService.InstantiatePrefab(MedallionPrefab, null,
					obj => { obj.GetComponent<PickableMedallion>().SetAutollectCollectParameters(onCollectCallback: e => _signal.OnCompletedCallback?.Invoke(), onFinishedCallback: () => _signal.OnCompletedCallback?.Invoke()); },
					obj => { obj.transform.position = pos; });
			}
			else
			{
				// Without the prefab the redeem is reported complete at once, so the caller is not
				// left waiting.
				_signal.OnCompletedCallback?.Invoke();
			}
		}

		private void ShowErrorPopup(string message)
		{
			_popupService.ShowMessageDialog("Gift update",
				message,
				"Ok", () =>
				{
					// The dialog's Ok button reports completion.
					_signal.OnCompletedCallback?.Invoke();
				}, null);
		}
	}
}
