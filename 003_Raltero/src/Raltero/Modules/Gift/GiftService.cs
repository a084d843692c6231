/*
 * Claims gift codes through a gift client built once in the constructor from the injected
 * environment and options. Redeem sends the code with the current session token and maps the
 * result into a DeeplinkGiftDTO for either the success or the error callback. RedeemFromDeepLink
 * wraps Redeem and fires a claimed or failed signal carrying the deep-link details before handing
 * the same DTO to its caller. CleanAssignTest switches the client into master mode for one
 * request.
 */
using System;
using Frame.Authentication;
using Raltero.Common.Logger;
using Frame.Networking;
using Raltero.Modules.Analytics;
using Raltero.Services.DeepLinks;
using Seam.SDK;
using Seam.SDK.Core;
using Seam.SDK.gift;
using Seam.SDK.gift.Path;
using Seam.SDK.gift.Result;
using Zenject;

namespace Raltero.Modules.Gift
{
    public class GiftService : IGiftService
    {
        /// <summary>
        /// This field is injected, so it is filled after the constructor runs; Redeem reads the
        /// session from it at call time.
        /// </summary>
        [Inject] private IAuthenticationService _authenticationService;
        private SignalBus _signalBus;
        private SeamGift _seamGiftProxy;

        public GiftService(SignalBus signalBus, SeamEnvironment environment, SeamOptions options)
        {
            _signalBus = signalBus;
            
            _seamGiftProxy = SeamGiftClient.Builder()
                .Build(environment.region, environment.stage, environment.endPoint, environment.appId, environment.appSecret,
                    environment.userSecret, environment.masterSecret, options);
        }
        
        public void RedeemFromDeepLink(string giftCode, DeepLinkSource source, string sourceName, int campaignId, Action<DeeplinkGiftDTO> callback, Action<DeeplinkGiftDTO> errorCallback)
        {
            Redeem(giftCode, gift =>
            {
                // The signal fires before the caller's callback, with the amount and type taken
                // from the claimed DTO.
                _signalBus.Fire(new GiftClaimedSignal()
                {
                    GiftCode = giftCode,
                    Source = source,
                    SourceName = sourceName,
                    CampaignId = campaignId,
                    GiftAmount = gift.Amount,
                    GiftCurrency = gift.Type
                });
                callback?.Invoke(gift);
            }, (giftError, message) =>
            {
                // Reason carries the error message, which is null when the result has no error
                // object.
                _signalBus.Fire(new GiftClaimFailedSignal()
                {
                    GiftCode = giftCode,
                    Source = source,
                    SourceName = sourceName,
                    CampaignId = campaignId,
                    Reason = message
                });
                errorCallback?.Invoke(giftError);
            });
        }
        
        public void Redeem(string giftCode, Action<DeeplinkGiftDTO> callback, Action<DeeplinkGiftDTO,string> errorCallback)
        {
            RalteroLog.LeaveBreadcrumbTrail();
            // The gift code goes in as the path key, and the reply arrives in the result callback.
            _seamGiftProxy.claimGift(
                new ClaimGiftPathObject()
                {
                    key = giftCode
                },_authenticationService.CurrentSession.SessionToken, 
                result =>
                {
                    // ProcessResult runs the first action on success and the second on failure.
                    // The failure branch logs, reports a GiftClaimException and returns a DTO
                    // holding only the error code, or its default when there is no error object.
                    SEAMTools.ProcessResult(result,
                        () =>
                        {
                            RalteroLog.LogDebug("Gift Claim Response :: -  response: " + result.getResponseJson);
                            RalteroLog.LeaveBreadcrumbTrail($"Gift claim successfully");
                            DeeplinkGiftDTO gift = new DeeplinkGiftDTO()
                            {
                                Amount = result.GiftV1Claimed.reward.amount,
                                Type = result.GiftV1Claimed.reward.type
                            };
                            callback?.Invoke(gift);
                        },
                        () =>
                        {
                            RalteroLog.LogError(
                                $"@GiftService::ClaimGift failed :: - code: {result.SeamError?.code} - response: {result.SeamError?.message}");
                            RalteroLog.LogHandledException(new GiftClaimException(result.SeamError?.message));
                            DeeplinkGiftDTO gift = new DeeplinkGiftDTO()
                            {
                                ErrorCode = result.SeamError != null ? result.SeamError.code : default
                            };
                            errorCallback?.Invoke(gift, result.SeamError?.message);
                        },true);
                    
                }
            );
        }

        public void CleanAssignTest(string giftCode, string userId)
        {
            RalteroLog.LeaveBreadcrumbTrail();
            (_seamGiftProxy as SeamGiftClient).OperateAsMaster = true;
            // Master mode is set on the shared client before the request and cleared only inside
            // its result callback, so any other call made through this client in between also runs
            // as master.
            _seamGiftProxy.cleanAssignTest(new CleanAssignTestPathObject()
            {
                key = giftCode,
                userId = userId
            }, result =>
            {
                (_seamGiftProxy as SeamGiftClient).OperateAsMaster = false;
            });
        }
    }
}
