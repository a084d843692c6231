/*
 * A sequence task that overwrites the current spin result's reel stops with a fixed list. The list
 * is parsed from a comma-separated string when the task is built.
 */
using Raltero.Slots.GameStates.SerializableConfig;
using Raltero.Slots.Sequences;
using Raltero.Slots.Services.Providers;
using System;
using System.Linq;
using UnityEngine;
using Zenject;

namespace Raltero.Slots.Reels
{
    [SPKTask("SetReelStops")]
    [SPKParameter("Stops", typeof(string), Index = 0)]
    public class SetReelStopsTask : AbstractTask
    {
        private int[] stops;
        private ISpinDataProvider spinDataProvider;

        public SetReelStopsTask(ISpinDataProvider spinDataProvider, string stopsText)
        {
            this.spinDataProvider = spinDataProvider;
            ParseStops(stopsText);
        }

        private void ParseStops(string stopsText)
        {
            // Empty entries are dropped, so "3,,7," gives [3, 7]; a non-numeric entry makes
            // int.Parse throw while the task is being constructed.
            stops = stopsText.Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries).Select(x=> { return int.Parse(x); }).ToArray();
        }

        public override void Execute()
        {
            var spinResult = spinDataProvider.CurrentSpinResult;
            // Only the shorter length is applied: stops "1,2" on five reels set reels 0 and 1 and
            // leave reels 2 to 4 as the spin produced them, and extra stops are ignored.
            var count = Mathf.Min(spinResult.ReelStops.Length, stops.Length);
            for(var reelIndex = 0u; reelIndex < count; reelIndex++)
            {
                spinResult.OverrideReelStop(reelIndex, stops[reelIndex]);
            }

            Complete();
        }
    }
}
