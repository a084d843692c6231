/*
 * Holders for gift claim outcomes. Success and failure both inherit Source, SourceName and
 * CampaignId from GiftBaseSignal. GiftAmount is nullable, so a claim can report no amount.
 */
using Raltero.Services.DeepLinks;

namespace Raltero.Modules.Analytics
{
    public class GiftBaseSignal
    {
        public DeepLinkSource Source;
        public string SourceName;
        public int CampaignId;
    }

    public class GiftClaimedSignal: GiftBaseSignal
    {
        public string GiftCode;
        public string GiftCurrency;
        public int? GiftAmount;
    }

    public class GiftClaimFailedSignal: GiftBaseSignal
    {
        public string GiftCode;
        public string Reason;
    }
}
