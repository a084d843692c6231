/*
 * Overrides the current spin result's reel stops with a fixed, comma-separated list given as the
 * task's parameter, then completes at once.
 */
namespace Diamond
{
    using System.Linq;
    using Raltero.Slots.GameStates.SerializableConfig;
    using Raltero.Slots.Sequences;
    using Raltero.Slots.Services.Providers;
    using UnityEngine;

    [SPKTask("DiamondRoyale.SetReelStops")]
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
            // Empty entries are dropped, so "3,,7" yields [3, 7]. A non-integer entry makes
            // int.Parse throw when the task is built.
            stops = stopsText.Split(new[] { ',' }, System.StringSplitOptions.RemoveEmptyEntries).Select(x => int.Parse(x)).ToArray();
        }

        public override void Execute()
        {
            var spinResult = spinDataProvider.CurrentSpinResult;
            // Only the overlapping count is applied. With 5 reels and "1,2,3", reels 0 to 2 are
            // overridden and reels 3 and 4 keep their stops.
            int min = Mathf.Min(spinResult.ReelStops.Length, stops.Length);
            for (uint i = 0; i < min; i++)
            {
                spinResult.OverrideReelStop(i, stops[i]);
            }
            Complete();
        }
    }
}
