/*
 * Declares the gift claim success text and a gift service whose redeem calls answer through
 * DeeplinkGiftDTO callbacks. The plain Redeem error callback is optional and also carries a
 * string; the deep-link error callback carries only the DTO.
 */
using System;
using Raltero.Services.DeepLinks;

namespace Raltero.Modules.Gift
{
    public struct GiftClaimMessage
    {
        public const string GiftClaimSuccess = "Gift claim successfully";
    }

    public interface IGiftService
    {
        void RedeemFromDeepLink(string giftCode, DeepLinkSource source, string sourceName, int campaignId, Action<DeeplinkGiftDTO> callback, Action<DeeplinkGiftDTO> errorCallback);
        void Redeem(string giftCode, Action<DeeplinkGiftDTO> callback, Action<DeeplinkGiftDTO, string> errorCallback = null);
        void CleanAssignTest(string giftCode, string userId);
    }
}
