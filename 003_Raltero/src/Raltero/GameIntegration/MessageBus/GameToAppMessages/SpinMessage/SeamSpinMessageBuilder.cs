/*
 * Replaces the base forced-outcome step so that additionalArgs holds a dictionary instead of a
 * formatted string. The dictionary's contents depend on the provider argument, not on the provider
 * set by WithProvider.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace Raltero.GameIntegration.MessageBus.GameToAppMessages.SpinMessage
{
	public class SeamSpinMessageBuilder : SpinMessageBuilder
	{
		/// <summary>
		/// Aristocrat gets the forced-outcome JSON as a dictionary, and Pelvonia gets stop lists
		/// parsed from ReelStops. Any other provider gets an empty additionalArgs.
		/// </summary>
		public override ISpinMessageBuilder WithForcedOutcome(ForcedOutcomeVO forcedOutcome, GameProvider provider)
		{
			var additionalArgs = new Dictionary<string,object>();

 			if(provider == GameProvider.Dravelia)
			{
				additionalArgs = JsonConvert.DeserializeObject<Dictionary<string, object>>(forcedOutcome.GetForceOutcomeJsonString());
			}
			else if(provider == GameProvider.Pelvonia)
			{
 				// Stops come from the "stops":[ list when it is present and non-empty, and
 				// otherwise from the text before the first ] of ReelStops.
 				var reelStop = forcedOutcome.GetHigh5ReelStopsAsListForKey("\"stops\":[");

				if(reelStop != null && reelStop.Count > 0)
				{
					additionalArgs.Add("stops", reelStop);
				}
				else
				{
					additionalArgs.Add("stops", forcedOutcome.GetHigh5ReelStops());
				}

				// The bonusStops and replacement keys begin with ], so they match only after an
				// earlier list. Each is added only when non-empty.
				var bonusReelStop = forcedOutcome.GetHigh5ReelStopsAsListForKey("],\"bonusStops\":[");			
				
				if(bonusReelStop != null && bonusReelStop.Count > 0)
				{
					additionalArgs.Add("bonusStops", bonusReelStop);
				}

				var replacementReelStop = forcedOutcome.GetHigh5ReelStopsAsListForKey("],\"replacement\":[");				

				if(replacementReelStop != null && replacementReelStop.Count > 0)
				{
					additionalArgs.Add("replacement", replacementReelStop);
				}
 			}

			properties.Add("additionalArgs", additionalArgs);

			return this;
		}
	}
}
