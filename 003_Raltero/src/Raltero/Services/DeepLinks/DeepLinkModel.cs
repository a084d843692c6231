/*
 * Holds one parsed deep link: its type, its string payload, and the source, source name and
 * campaign id. The constructor sets these once, and DeepLinkService's Execute reads them to build
 * the signal it fires.
 */
using UnityEngine;


namespace Raltero.Services.DeepLinks
{
	internal class DeepLinkModel
	{
		public readonly DeepLinkService.DeepLinkType LinkType;
		public readonly string Payload;
		public readonly DeepLinkSource Source;
		public readonly string SourceName;
		public readonly int CampaignId;

		public DeepLinkModel(DeepLinkService.DeepLinkType deepLinkType, string payload,  DeepLinkSource source, string sourceName, int CampaignId)
		{
			this.LinkType = deepLinkType;
			this.Payload = payload;
			this.Source = source;
			this.SourceName = sourceName;
			this.CampaignId = CampaignId;
		}

	}
}
