/*
 * Carries a gift code to redeem, where the request came from, a source name, a campaign id and a
 * completion callback. All fields are readonly and set once in the constructor.
 */
using System;
using Raltero.Services.DeepLinks;
using UnityEngine;

namespace Raltero.Services.AppCommands
{
    public class RedeemGiftSignal
    {
        public readonly string GiftCode;
        public readonly DeepLinkSource Source;
        public readonly string SourceName;
        public readonly int CampaingId;
        public readonly Action OnCompletedCallback;

        public RedeemGiftSignal(string giftCode, DeepLinkSource source, string sourceName, int campaignId,
            Action onCompletedCallback)
        {
            GiftCode = giftCode;
            Source = source;
            SourceName = sourceName;
            CampaingId = campaignId;
            OnCompletedCallback = onCompletedCallback;
        }
    }
}
