/*
 * Parses a comma-separated list of default reel stops once at construction and hands it to the
 * reels model when the task runs.
 */
using System.Collections.Generic;
using System.Linq;
using Raltero.Slots.GameStates.SerializableConfig;
using Raltero.Slots.Reels.Models;
using Raltero.Slots.Sequences;

namespace Raltero.Slots.Reels.Tasks
{
    [SPKTask("SetDefaultReelsPosition")]
    [SPKParameter("Default Stops", typeof(string), Index = 0)]
    public class SetDefaultReelsPositionTask : AbstractTask
    {
        private readonly List<int> _reelStops;
        private readonly IReelsModel _reelsModel;

        public SetDefaultReelsPositionTask(string reelStops, IReelsModel reelsModel)
        {
            _reelsModel = reelsModel;
            // For "0,5,12" this gives [0, 5, 12]. int.Parse throws on any entry that is not an
            // integer, so a bad setting fails when the task is built rather than when it runs.
            _reelStops = reelStops.Split(',').Select(int.Parse).ToList();
        }

        public override void Execute()
        {
            _reelsModel.SetDefaultReelStops(_reelStops);
            Complete();
        }
    }
}
