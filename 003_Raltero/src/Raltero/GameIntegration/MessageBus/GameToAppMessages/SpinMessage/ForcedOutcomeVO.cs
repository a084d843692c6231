/*
 * Holds a forced spin outcome as raw strings and turns them into what providers need: integer stop
 * lists cut from ReelStops, or text made by filling the $REELSTOPS and $EXTRA tokens in Format.
 * Spaces are removed before parsing, and each piece goes through Convert.ToInt32, which throws on
 * non-numeric text.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Raltero.GameIntegration.MessageBus.GameToAppMessages.SpinMessage
{
	public class ForcedOutcomeVO
	{
		public string ReelStops{get;set;}
		public string Extra{get;set;}
		public string Format{get;set;}
		public string QuickspinForcedOutcome{get;set;}

		public ForcedOutcomeVO(string format, string reelStops, string extra)
		{
			Format = format;
			ReelStops = reelStops;
			Extra = extra;
		}

		public ForcedOutcomeVO(string quickspinForcedOutcome)
		{
			QuickspinForcedOutcome = quickspinForcedOutcome;
		}

		/// <summary>
		/// Splits on the replacement marker, so 1,2],"replacement":[3 gives [[1,2],[3]].
		/// </summary>
		public List<List<int>> GetHigh5ReelStopsAsListWithReplacement()
		{
			return 
				ReelStops
					.Replace(" ", "")
					.Split(new string[]{"],\"replacement\":["}, StringSplitOptions.None)
					.Select(reelStop =>
					reelStop.Split(',').Select(x => Convert.ToInt32(x)).ToList()
				).ToList();
		}

		public List<int> GetHigh5ReelStops()
		{
			var reelStops =
				ReelStops
					.Replace(" ", "");

			// Keeps only the text before the first ], so 4,5,6],"bonusStops":[1 gives [4,5,6].
			var end = reelStops.IndexOf("]");

			return 
				(end != -1
					? reelStops.Substring(0, end)
					: reelStops)
					.Split(',')
					.Select(x => Convert.ToInt32(x))
					.ToList();
		}			

		public List<int> GetHigh5ReelStopsAsListForKey(string key)
		{
			var reelStops = ReelStops.Replace(" ", "");

			// Reads from just after key up to the next ], so key "stops":[ on {"stops":[1,2]}
			// gives [1,2]. Returns null when key is absent.
			var start = reelStops.IndexOf(key);
			
			if(start != -1)
			{
				var index = start + key.Length;
				var end = reelStops.IndexOf("]", index);
				return (end != -1
						? reelStops.Substring(index, end - index)
						: reelStops.Substring(index))
						.Split(',')
						.Select(x => Convert.ToInt32(x))
						.ToList();
			}

			return null;									
		}

		public List<List<int>> GetHigh5ReelStopsAsList()
		{
			return 
				ReelStops
					.Replace(" ", "")
					.Split(new string[]{"],\"bonusStops\":["}, StringSplitOptions.None)
					.Select(reelStop =>
					reelStop.Split(',').Select(x => Convert.ToInt32(x)).ToList()
				).ToList();
		}

        public string GetDraveliaSpinServiceFormattedString()
		{
			return Format.Replace("$REELSTOPS", ReelStops).Replace("$EXTRA", Extra);
		}

		public string GetForceOutcomeJsonString()
		{
			// The same text as the Dravelia string, with &forceOutcome= removed so the result can
			// be read as JSON.
			return Format.Replace("$REELSTOPS", ReelStops).Replace("$EXTRA", Extra).Replace("&forceOutcome=", "");
		}

		public string GetQuickspinForcedOutcome()
		{
			return QuickspinForcedOutcome;
		}
	}
}
